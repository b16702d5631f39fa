/* Stand-in for the six Win32 calls of DesignerSharedMemory: named blocks over POSIX shared memory. */
#include <fcntl.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <sys/mman.h>
#include <sys/stat.h>
#include <unistd.h>

/* A handle: the block's fd, name and size, and whether this process created the name. */
typedef struct H { struct H *next; int fd, created; size_t size; char name[256]; } H;
/* A view: address and length, for munmap. */
typedef struct V { struct V *next; void *addr; size_t size; } V;
static H *handles;
static V *views;

static H *open_block(const uint16_t *wname, size_t size, int create)
{
	H *h = calloc(1, sizeof(H));
	struct stat st;
	int i = 0;
	h->name[0] = '/';
	while (wname[i] && i < 254) { h->name[i + 1] = (char)wname[i]; i++; }
	h->fd = create ? shm_open(h->name, O_RDWR | O_CREAT | O_EXCL, 0600) : -1;
	if (h->fd >= 0) {
		h->created = 1;
		ftruncate(h->fd, size);
	} else
		h->fd = shm_open(h->name, O_RDWR, 0600);
	if (h->fd < 0) { free(h); return 0; }
	fstat(h->fd, &st);
	h->size = st.st_size;
	h->next = handles;
	handles = h;
	return h;
}

void *CreateFileMappingW(void *hFile, uint32_t attributes, uint32_t protect, uint32_t sizeHigh, uint32_t sizeLow, const uint16_t *name)
{
	return open_block(name, ((size_t)sizeHigh << 32) | sizeLow, 1);
}

void *OpenFileMappingW(uint32_t access, int inherit, const uint16_t *name)
{
	return open_block(name, 0, 0);
}

void *MapViewOfFile(H *h, uint32_t access, uint32_t offsetHigh, uint32_t offsetLow, uint32_t bytes)
{
	void *p;
	V *v;
	if (!h || (p = mmap(0, h->size, PROT_READ | PROT_WRITE, MAP_SHARED, h->fd, 0)) == MAP_FAILED)
		return 0;
	v = malloc(sizeof(V));
	v->addr = p;
	v->size = h->size;
	v->next = views;
	views = v;
	return p;
}

int UnmapViewOfFile(void *addr)
{
	V **pv, *v;
	for (pv = &views; (v = *pv); pv = &v->next)
		if (v->addr == addr) {
			*pv = v->next;
			munmap(addr, v->size);
			free(v);
			return 1;
		}
	return 0;
}

/* The creating process removes the name with its last handle to it; views already mapped elsewhere stay valid. */
int CloseHandle(H *h)
{
	H **ph, *o;
	for (ph = &handles; *ph; ph = &(*ph)->next)
		if (*ph == h) {
			*ph = h->next;
			for (o = handles; h->created && o; o = o->next)
				if (!strcmp(o->name, h->name))
					o->created = 1, h->created = 0;
			if (h->created)
				shm_unlink(h->name);
			close(h->fd);
			free(h);
			return 1;
		}
	return 0;
}

uint16_t *lstrcpynW(uint16_t *dst, const uint16_t *src, int n)
{
	int i = 0;
	for (; i < n - 1 && src[i]; i++)
		dst[i] = src[i];
	if (n > 0)
		dst[i] = 0;
	return dst;
}

/* As on Windows, names a process created go away when it exits (e.g. the state block SaveState keeps open). */
__attribute__((destructor)) static void unlink_created(void)
{
	H *h;
	for (h = handles; h; h = h->next)
		if (h->created)
			shm_unlink(h->name);
}
