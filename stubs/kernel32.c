/*
 * Stand-in for Windows' kernel32.dll, built as libkernel32.so beside the search bar and reached
 * through the dllmap in its App.config. It holds only the calls that the bar makes: a global atom
 * table in which the same name (in any case) gives the same atom and raises its count, atoms start
 * at 0xC000, and GlobalDeleteAtom lowers the count and frees the atom at zero.
 */
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#define FIRST_ATOM 0xC000
#define MAX_ATOMS 0x3FFF

static struct { char *name; int count; } atoms[MAX_ATOMS];

/* Returns the atom, or 0 when the name is empty or the table is full. */
int GlobalAddAtom(const char *name)
{
	int i, free = -1;
	if (name == NULL || *name == '\0')
		return 0;
	for (i = 0; i < MAX_ATOMS; i++)
	{
		if (atoms[i].name != NULL && strcasecmp(atoms[i].name, name) == 0)
		{
			atoms[i].count++;
			return FIRST_ATOM + i;
		}
		if (atoms[i].name == NULL && free < 0)
			free = i;
	}
	if (free < 0)
		return 0;
	atoms[free].name = strdup(name);
	atoms[free].count = 1;
	return FIRST_ATOM + free;
}

/* Returns 0 on success, else the atom that was given. */
int GlobalDeleteAtom(int atom)
{
	int i = atom - FIRST_ATOM;
	if (i < 0 || i >= MAX_ATOMS || atoms[i].name == NULL)
		return atom;
	if (--atoms[i].count == 0)
	{
		free(atoms[i].name);
		atoms[i].name = NULL;
	}
	return 0;
}
