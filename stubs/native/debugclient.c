/* Stand-in for DEBUGCLIENT.dll, the outside debug-message client: send_msg writes each message to stderr. */
#include <stdio.h>

int send_msg(const char *msg)
{
	fprintf(stderr, "%s\n", msg);
	return 0;
}
