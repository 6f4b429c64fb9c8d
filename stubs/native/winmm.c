/* Stand-in for winmm.dll, a sound device: mciSendString writes the command to stderr and succeeds. */
#include <stdio.h>

int mciSendString(const char *command, char *returnString, int returnLength, int hwndCallback)
{
	fprintf(stderr, "mciSendString: %s\n", command);
	return 0;
}
