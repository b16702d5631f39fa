/*
 * Tests DesignerSharedMemory: an open session is visible to IsAnotherInstanceRunning and blocks
 * any other session until it is released. A state block under StateKey stores one DesignerState
 * that LoadState reads back. The tests use libc and /proc, so they expect a Linux-style host.
 */
using System.IO;
using System.Runtime.InteropServices;
using Xunit;
using State = C1.Data.Design.DesignerSharedMemory.DesignerState;

namespace C1.Data.Design.Tests
{
	public class SharedMemoryTests
	{
		// The state block SaveState leaves open lives until the process exits; this drops its name.
		[DllImport("libc")]
		static extern int shm_unlink(string name);

		[Fact]
		public void OneSessionAtATime()
		{
			DesignerSharedMemory session = new DesignerSharedMemory();
			Assert.False(DesignerSharedMemory.IsAnotherInstanceRunning());
			Assert.True(session.OpenSession("test", "<schema/>"));
			Assert.True(DesignerSharedMemory.IsAnotherInstanceRunning());
			// A second instance is refused while the first holds the session.
			Assert.False(new DesignerSharedMemory().OpenSession("other", ""));
			session.ReleaseSession();
			Assert.False(DesignerSharedMemory.IsAnotherInstanceRunning());
		}

		[Fact]
		public void StateRoundTrip()
		{
			// Dropping any block left by an earlier run lets LoadState start from Missing.
			shm_unlink("/" + DesignerSharedMemory.StateKey);
			Assert.Equal(State.Missing, DesignerSharedMemory.LoadState());
			DesignerSharedMemory.SaveState(State.Closed);
			Assert.Equal(State.Closed, DesignerSharedMemory.LoadState());
			DesignerSharedMemory.SaveState(State.Idle);
			Assert.Equal(State.Idle, DesignerSharedMemory.LoadState());
			// Saving again opens no further handle (each holds a file descriptor here).
			int open = Directory.GetFileSystemEntries("/proc/self/fd").Length;
			DesignerSharedMemory.SaveState(State.Active);
			DesignerSharedMemory.SaveState(State.Idle);
			// An equal descriptor count shows that repeated saves reuse the one open block.
			Assert.Equal(open, Directory.GetFileSystemEntries("/proc/self/fd").Length);
		}
	}
}
