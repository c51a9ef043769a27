/* Stand-in for kernel32.dll: the one routine that src/NativeMethods.cs imports from it. */
#include <ctype.h>

/* Returns 1, 2 or 3 for less, equal or greater, and 0 on failure. Flag 1 (NORM_IGNORECASE) folds
 * case; the locale is ignored; the counts are byte lengths. */
int CompareStringA(unsigned locale, unsigned flags, const char *s1, int n1, const char *s2, int n2) {
    if (!s1 || !s2 || n1 < 0 || n2 < 0)
        return 0;
    for (int i = 0; i < n1 && i < n2; i++) {
        int a = (unsigned char) s1[i], b = (unsigned char) s2[i];
        if (flags & 1) {
            a = tolower(a);
            b = tolower(b);
        }
        if (a != b)
            return a < b ? 1 : 3;
    }
    return n1 < n2 ? 1 : n1 > n2 ? 3 : 2;
}
