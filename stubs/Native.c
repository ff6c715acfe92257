/* Stand-in for the native iOS functions that the game calls through DllImport("__Internal"):
   the review request and the achievement report. Each prints what it was asked. */
#include <stdio.h>

void remind_(void) {
	printf("[native] review requested\n");
	fflush(stdout);
}

void _ReportAchievement(const char *achievementID, float progress) {
	printf("[native] achievement %s: %.1f%%\n", achievementID, progress);
	fflush(stdout);
}
