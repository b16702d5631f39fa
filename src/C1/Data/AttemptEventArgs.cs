/*
 * Holds the data for one attempt event: a name, user data from the caller and whether this is the
 * first attempt. It also has a Retry flag that starts true and that handlers may clear. Name stays
 * writable after construction, while the user data and the first-attempt flag are fixed by the
 * constructor.
 */
using System;
using C1.Data;
using C1.Data.SchemaObjects;

namespace C1.Data
{
	internal class AttemptEventArgs : EventArgs
	{
		private object userData;
		private bool firstAttempt;
		private string name = "";
		private bool retry = true;

		internal AttemptEventArgs( string name, object userData, bool firstAttempt )
		{																					  
			this.name = name;
			this.userData = userData;
			this.firstAttempt = firstAttempt;
		}

		internal bool Retry
		{
			get { return retry; }
			set { retry = value; }
		}
			
		internal string Name
		{
			get { return name; }
			set { name = value; }
		}

		internal object UserData
		{
			get { return userData; }
		}
		
		internal bool FirstAttempt
		{
			get { return firstAttempt; }
		}
	}
}
