/* Stand-in for msvcrt.dll: src/NativeMethods.cs imports strlen and strstr from it, which are the
 * C library's own, reached by linking it (see the Makefile). */
