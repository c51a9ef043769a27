/*
 * Binds the engine library's entry points as static externs and wraps them in managed helpers that
 * turn raw native results into .NET values and exceptions. A native call reports its outcome as an
 * integer status. CheckStatus or CheckTsioStatus accepts zero, raises a DataException with the
 * engine's error text on the fatal band, and passes every other code to InterpretStatus, which
 * either answers false or throws a TSMarshalDataException. The Copy*Def methods read definition
 * structs filled by the native Get*Def calls at fixed byte offsets into managed buffer structs.
 * GetFieldValue turns an x_value_def filled by GetField or tsio_get_field into a boxed value,
 * chosen by the field's type code. The MarshalString helpers and CopyToAnsiBuffer move managed
 * strings into unmanaged ANSI memory, which has to be released in the order those helpers expect.
 */
using System;
using System.Runtime.InteropServices;
using Sage.Data.Pervasive.Transactional;
using System.Data;

internal partial class Module {
  // The engine library that every extern below is bound to: the stand-in in stubs/.
  internal const string EngineLibrary = "isamengine";

  /// <summary>
  /// The entry points below are bound as unmanaged methods. PreserveSig returns each native status
  /// as a plain value, so failures are reported only through that value and must be passed to
  /// CheckStatus or CheckTsioStatus. SuppressUnmanagedCodeSecurity skips the security stack walk on
  /// every call.
  /// </summary>
  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern sbyte* strncpy(sbyte* p0, sbyte* p1, uint p2);

  /// <summary>
  /// No EntryPoint is given on any of these imports, so each one binds to the native export that
  /// has the method's own name. Renaming a method here changes which export the runtime looks up on
  /// first call. The SpecialName copy constructors take destination storage first and the source
  /// second, and return a pointer of the destination type.
  /// </summary>
  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Runtime.CompilerServices.SpecialName(), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern std.m* CopyConstruct(std.m* p0, std.m* p1);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Runtime.CompilerServices.SpecialName(), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern std.k* CopyConstruct(std.k* p0, std.k* p1);

  /// <summary>
  /// Returns the byte count as uint, the same unsigned type strncpy takes for its length, so the
  /// two can be combined without casts.
  /// </summary>
  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern uint strlen(sbyte* p0);

  /// <summary>
  /// A plain double in and out, so no pointers or pinning are needed for this call.
  /// </summary>
  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern double floor(double p0);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern sbyte* strstr(sbyte* p0, sbyte* p1);

  /// <summary>
  /// The text goes in as raw sbyte pointers with separate int lengths, so the runtime does no
  /// string marshaling here. The caller supplies pinned or unmanaged ANSI memory and the matching
  /// lengths.
  /// </summary>
  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern int CompareStringA(uint p0, uint p1, sbyte* p2, int p3, sbyte* p4, int p5);

  /// <summary>
  /// Both operands are void pointers. Managed arrays must be pinned with fixed for the length of
  /// the call, or the collector could move them while native code reads them.
  /// </summary>
  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern int memcmp(void* p0, void* p1, uint p2);

  /// <summary>
  /// MarshalAs U1 makes the runtime read the native result as a single byte. Without it, a bool
  /// return would be marshaled as a four-byte Win32 BOOL and could pick up stray upper bytes.
  /// </summary>
  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  public static extern bool IsNativeSuccess(int p0);

  /// <summary>
  /// A separate export with the same one-byte bool return as IsNativeSuccess. Each one is called on
  /// its own, with the raw int status.
  /// </summary>
  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  public static extern bool IsNativeFailure(int p0);

  /// <summary>
  /// Writes a pointer through the void** argument, so the caller passes the address of its own
  /// handle variable. Most calls below take that kind of handle as their first void* argument.
  /// </summary>
  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern int CreateSession(void** p0);

  /// <summary>
  /// The handle is passed by value, so the caller's own variable still holds the old pointer
  /// afterwards. Clearing it is up to the caller.
  /// </summary>
  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern int DestroySession(void* p0);

  /// <summary>
  /// The bool parameter has no MarshalAs, so by the platform-invoke default it goes to native code
  /// as a four-byte BOOL. The same holds for every unannotated bool parameter in this class.
  /// </summary>
  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern int CreateSessionEx(void** p0, bool p1);

  /// <summary>
  /// Like DestroySession, this gets the handle by value and returns an int status meant for
  /// CheckStatus.
  /// </summary>
  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern int CloseSession(void* p0);

  /// <summary>
  /// The name goes in as a raw sbyte pointer. ConstructMarshalString or CopyToAnsiBuffer can
  /// produce that from a managed string. As in CreateSession, the handle is written back through
  /// the void**.
  /// </summary>
  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern int OpenSession(void** p0, sbyte* p1, bool p2);

  /// <summary>
  /// Takes a short and three bools after the handle. Each bool is widened to a four-byte BOOL at
  /// the call.
  /// </summary>
  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern int OpenFolder(void* p0, sbyte* p1, short p2, bool p3, bool p4, bool p5);

  /// <summary>
  /// The caller owns the xc_control_def storage and passes its address. Native code fills it in
  /// place and the int status reports the outcome.
  /// </summary>
  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern int GetControlDef(void* p0, xc_control_def* p1);

  /// <summary>
  /// The list calls return two results through pointers: an int count through p1 and an array
  /// pointer through p2. The caller declares an int and a pointer variable and passes both
  /// addresses.
  /// </summary>
  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern int GetFileDefs(void* p0, int* p1, xc_file_def** p2);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern int GetSectionDefs(void* p0, int* p1, cntl_section_def** p2);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern int GetInterfaceDefs(void* p0, int* p1, xc_interface_def** p2);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern int GetAltKeyDefs(void* p0, int* p1, cntl_alt_key_def** p2);

  /// <summary>
  /// Takes the same tmp_cntl_custom_list_def** shape that GetCustomList writes, so the pointer that
  /// GetCustomList fills can be handed straight back here.
  /// </summary>
  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern int FreeCustomList(tmp_cntl_custom_list_def** p0);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern int GetCustomList(void* p0, int* p1, tmp_cntl_custom_list_def** p2);

  /// <summary>
  /// Compares two raw zero-terminated name pointers and returns an int, with no session handle
  /// involved.
  /// </summary>
  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern int CompareNames(sbyte* p0, sbyte* p1);

  /// <summary>
  /// The session-handle forms of the definition readers take the handle first and fill caller-owned
  /// xio_* structs. CopyFileDef, CopyHeadDef, CopyRecordDef, CopyKeyDef and CopyFieldDef then read
  /// those structs at fixed offsets, so the struct layouts here and those offsets must agree.
  /// </summary>
  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern int GetFileDef(void* p0, short p1, xio_file_def* p2);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern int GetHeadDef(void* p0, short p1, short p2, xio_head_def* p3);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern int GetRecordDef(void* p0, short p1, short p2, xio_rec_def* p3);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern int GetKeyDef(void* p0, short p1, short p2, xio_key_def* p3);

  /// <summary>
  /// Fills two caller-supplied sbyte buffers. CopyItemAlpha turns such a pair of zero-terminated
  /// buffers into an ItemAlpha.
  /// </summary>
  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern int GetItemAlpha(void* p0, short p1, short p2, short p3, sbyte* p4, sbyte* p5);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern int GetItemNum(void* p0, short p1, short p2, short p3, sbyte* p4, short* p5);

  /// <summary>
  /// Same pattern as the other definition readers, with a trailing bool that is marshaled as a
  /// four-byte BOOL.
  /// </summary>
  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern int GetFieldDef(void* p0, short p1, short p2, xio_fld_def* p3, bool p4);

  /// <summary>
  /// The tsio_ forms take no session handle and return a short status. That short widens to int
  /// implicitly when passed to CheckTsioStatus.
  /// </summary>
  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern short tsio_get_def(short p0, xio_file_def* p1, short p2);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern short tsio_get_head_def(short p0, short p1, xio_head_def* p2, short p3);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern short tsio_get_rec_def(short p0, short p1, xio_rec_def* p2, short p3);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern short tsio_get_key_def(short p0, short p1, xio_key_def* p2, short p3);

  /// <summary>
  /// The tsio counterpart of GetItemAlpha, with the same two output buffers and one fewer short
  /// argument.
  /// </summary>
  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern short tsio_get_item_alpha(short p0, short p1, short p2, sbyte* p3, sbyte* p4);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern short tsio_num(short p0, short p1, short p2, sbyte* p3, short* p4);

  /// <summary>
  /// Fills an xio_fld_def that CopyFieldDef and GetFieldDataType can both read afterwards.
  /// </summary>
  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern short tsio_get_fld_def(short p0, short p1, xio_fld_def* p2, short p3);

  /// <summary>
  /// Initializes caller-supplied xio_rls_secure_def or xio_rls_auth_def storage in place and
  /// returns a pointer of that type. CopySecureDef and CopyAuthDef read those same struct types.
  /// </summary>
  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Runtime.CompilerServices.SpecialName(), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern xio_rls_secure_def* Construct(xio_rls_secure_def* p0);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Runtime.CompilerServices.SpecialName(), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern xio_rls_auth_def* Construct(xio_rls_auth_def* p0);

  /// <summary>
  /// GetSecureDef and GetAuthDef fill the security and authority structs that CopySecureDef and
  /// CopyAuthDef read. Each ends with a four-byte BOOL flag.
  /// </summary>
  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern int GetSecureDef(void* p0, short p1, short p2, xio_rls_secure_def* p3, bool p4);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern int GetAuthDef(void* p0, short p1, short p2, xio_rls_auth_def* p3, bool p4);

  /// <summary>
  /// The tsio forms of the two security readers, taking two shorts and the struct pointer and
  /// returning a short status.
  /// </summary>
  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern short tsio_get_secure_def(short p0, short p1, xio_rls_secure_def* p2);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern short tsio_get_auth_def(short p0, short p1, xio_rls_auth_def* p2);

  /// <summary>
  /// CheckStatus copies this text into a managed string at once and never frees the native pointer,
  /// so the text must not be owned by the caller.
  /// </summary>
  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern sbyte* GetLastErrorText();

  /// <summary>
  /// CheckTsioStatus hands this a 256-byte stack buffer and ignores the one-byte bool it returns,
  /// relying only on the text written into the buffer.
  /// </summary>
  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  public unsafe static extern bool tsio_get_abort_code(sbyte* p0);

  /// <summary>
  /// File-level calls take the handle plus shorts. Like every int-returning call here, a nonzero
  /// result has to go through CheckStatus to be seen as an error.
  /// </summary>
  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern int ResetFile(void* p0, short p1, short p2);

  /// <summary>
  /// CreateFile, OpenFile and OpenDictionary each take one caller-filled definition struct by
  /// pointer.
  /// </summary>
  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern int CreateFile(void* p0, xio_create_def* p1);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern int OpenFile(void* p0, xio_open_def* p1);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern int OpenDictionary(void* p0, xio_open_dict_def* p1);

  /// <summary>
  /// The tsio create and open calls take tsio_ definition structs, except tsio_open_dictionary,
  /// which shares xio_open_dict_def with OpenDictionary.
  /// </summary>
  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern short tsio_create_file(tsio_create_def* p0);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern short tsio_open_file(tsio_open_def* p0);

  /// <summary>
  /// Takes only a short and no pointers, so, unlike its neighbors, it needs no unsafe modifier.
  /// </summary>
  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public static extern short tsio_cls_file(short p0);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern short tsio_open_dictionary(xio_open_dict_def* p0);

  /// <summary>
  /// Closes by the same handle-plus-short shape that ResetFile uses.
  /// </summary>
  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern int CloseFile(void* p0, short p1);

  /// <summary>
  /// Returns a raw native pointer for a uint byte count. The garbage collector does not track this
  /// memory.
  /// </summary>
  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern void* Allocate(uint p0);

  /// <summary>
  /// Writes the record count through a uint pointer, so the caller passes the address of a uint
  /// variable.
  /// </summary>
  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern int GetNumRecords(void* p0, short p1, short p2, uint* p3);

  /// <summary>
  /// The navigation reads share one shape: handle, three shorts and a trailing four-byte BOOL. Each
  /// returns an int status that CheckStatus can map to false at end-of-file rather than throwing.
  /// </summary>
  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern int ReadNext(void* p0, short p1, short p2, short p3, bool p4);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern int ReadPrevious(void* p0, short p1, short p2, short p3, bool p4);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern int ReadFirst(void* p0, short p1, short p2, short p3, bool p4);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern int ReadLast(void* p0, short p1, short p2, short p3, bool p4);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern int ReadRecord(void* p0, short p1, short p2, short p3, bool p4);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern int ReadGreater(void* p0, short p1, short p2, short p3, bool p4);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern int ReadGreaterOrEqual(void* p0, short p1, short p2, short p3, bool p4);

  /// <summary>
  /// InitRecord, LockRecord and UnlockRecord take only the handle and two shorts.
  /// </summary>
  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern int InitRecord(void* p0, short p1, short p2);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern int LockRecord(void* p0, short p1, short p2);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern int UnlockRecord(void* p0, short p1, short p2);

  /// <summary>
  /// Same five-argument shape as the other navigation reads.
  /// </summary>
  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern int ReadCurrent(void* p0, short p1, short p2, short p3, bool p4);

  /// <summary>
  /// WriteRecord and ReplaceRecord also write a short through p3. The caller needs a short variable
  /// whose address it passes.
  /// </summary>
  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern int WriteRecord(void* p0, short p1, short p2, short* p3);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern int ReplaceRecord(void* p0, short p1, short p2, short* p3);

  /// <summary>
  /// Handle plus two shorts, like InitRecord. The int status goes through CheckStatus like the
  /// others.
  /// </summary>
  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern int DeleteRecord(void* p0, short p1, short p2);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern int ClearFilter(void* p0, short p1, short p2);

  /// <summary>
  /// Takes an int option value after the file short. SetRecordOption below takes a four-byte BOOL
  /// instead.
  /// </summary>
  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern int SetFileOption(void* p0, short p1, int p2);

  /// <summary>
  /// The int fourth argument is the only difference from LockRecord's signature.
  /// </summary>
  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern int LockRecordWait(void* p0, short p1, short p2, int p3);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern int SetRecordOption(void* p0, short p1, short p2, bool p3);

  /// <summary>
  /// FreeHeader has the same handle-and-two-shorts shape as the record calls.
  /// </summary>
  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern int FreeHeader(void* p0, short p1, short p2);

  /// <summary>
  /// Keeps a lowercase tsio-style name but takes a session handle and returns an int status.
  /// </summary>
  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern int xio_rd_header(void* p0, short p1, short p2, bool p3);


  /// <summary>
  /// Takes no handle, yet returns an int status rather than the short that the other handle-free
  /// calls use.
  /// </summary>
  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public static extern int ReleaseRecord(short p0, short p1);

  /// <summary>
  /// The tsio record count, written through a uint pointer like GetNumRecords.
  /// </summary>
  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern short tsio_get_num_records(short p0, short p1, uint* p2);

  /// <summary>
  /// The tsio navigation reads take four shorts, with no handle and no bool, and return a short
  /// status.
  /// </summary>
  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public static extern short tsio_rd_next(short p0, short p1, short p2, short p3);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public static extern short tsio_rd_previous(short p0, short p1, short p2, short p3);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public static extern short tsio_rd_first(short p0, short p1, short p2, short p3);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public static extern short tsio_rd_last(short p0, short p1, short p2, short p3);


  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public static extern short tsio_rd_record(short p0, short p1, short p2, short p3);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public static extern short tsio_rd_gt(short p0, short p1, short p2, short p3);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public static extern short tsio_rd_ge(short p0, short p1, short p2, short p3);

  /// <summary>
  /// tsio_init_record and tsio_lock_record take two shorts. tsio_unlock_records adds an int.
  /// </summary>
  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public static extern short tsio_init_record(short p0, short p1);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public static extern short tsio_lock_record(short p0, short p1);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public static extern short tsio_unlock_records(short p0, short p1, int p2);


  /// <summary>
  /// Same handle-free short shape as tsio_lock_record, plus an int, mirroring LockRecordWait.
  /// </summary>
  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public static extern short TsioLockRecordWait(short p0, short p1, int p2);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public static extern short tsio_rd_current(short p0, short p1, short p2, short p3);

  /// <summary>
  /// As with WriteRecord, the short pointer needs the address of a caller-owned short.
  /// </summary>
  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern short tsio_wr_record(short p0, short p1, short* p2);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern short tsio_rep_record(short p0, short p1, short* p2);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public static extern short tsio_del_record(short p0, short p1);

  /// <summary>
  /// Fills an x_value_def that GetFieldValue can decode, plus a short through p4.
  /// </summary>
  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern short tsio_get_field(short p0, short p1, short p2, x_value_def* p3, short* p4);

  /// <summary>
  /// The header and filter calls below take only shorts and return a short status.
  /// </summary>
  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public static extern short tsio_clear_filter(short p0, short p1);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public static extern short tsio_rd_header(short p0, short p1, short p2);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public static extern short tsio_free_header(short p0, short p1);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public static extern short tsio_wr_header(short p0, short p1);

  /// <summary>
  /// ReadHeader and WriteHeader exchange header bytes through a caller-owned sbyte buffer.
  /// </summary>
  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern int ReadHeader(void* p0, short p1, short p2, sbyte* p3);

  /// <summary>
  /// GetField fills the x_value_def that GetFieldValue decodes. For text fields, FreeFieldValue
  /// must then release the pointer stored in that value.
  /// </summary>
  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern int GetField(void* p0, short p1, short p2, short p3, x_value_def* p4, short* p5);

  /// <summary>
  /// PutField reads the caller-filled x_value_def. Nothing in this class builds one from a managed
  /// value.
  /// </summary>
  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern int PutField(void* p0, short p1, short p2, short p3, x_value_def* p4);

  /// <summary>
  /// AddFilter and AddFilterValue differ in one argument: a short against an x_value_def pointer
  /// holding the comparison value.
  /// </summary>
  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern int AddFilter(void* p0, short p1, short p2, short p3, int p4, short p5, int p6, int p7);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern int AddFilterValue(void* p0, short p1, short p2, short p3, int p4, x_value_def* p5, int p6, int p7);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern int WriteHeader(void* p0, short p1, short p2, sbyte* p3);

  /// <summary>
  /// The tsio form of PutField, with no handle.
  /// </summary>
  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern short tsio_put_field(short p0, short p1, short p2, x_value_def* p3);

  /// <summary>
  /// The tsio filter pair mirrors AddFilter and AddFilterValue without the leading handle.
  /// </summary>
  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public static extern short TsioAddFilter(short p0, short p1, short p2, int p3, short p4, int p5, int p6);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern short TsioAddFilterValue(short p0, short p1, short p2, int p3, x_value_def* p4, int p5, int p6);

  /// <summary>
  /// The session transaction calls take the handle and one short and return int statuses.
  /// </summary>
  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern int StartTransaction(void* p0, short p1);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern int CommitTransaction(void* p0, short p1);

  /// <summary>
  /// Returns a one-byte bool, read as U1, rather than a status, so its result is used directly and
  /// not passed to CheckTsioStatus.
  /// </summary>
  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  public static extern bool tsio_is_in_transaction(short p0);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern int RollbackTransaction(void* p0, short p1);

  /// <summary>
  /// The tsio transaction calls take a leading bool, marshaled as a four-byte BOOL, and a short.
  /// </summary>
  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public static extern short tsio_start_transaction(bool p0, short p1);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public static extern short tsio_commit_transaction(bool p0, short p1);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public static extern short tsio_rollback_transaction(bool p0, short p1);

  /// <summary>
  /// Writes a short through p1 and also returns a short status. The caller needs a short variable
  /// for the out value.
  /// </summary>
  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern short CreateTransactionGroup(int p0, short* p1, bool p2);

  /// <summary>
  /// Takes a short and a four-byte BOOL and returns a short status.
  /// </summary>
  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public static extern short tsio_remove_transaction_group(short p0, bool p1);

  /// <summary>
  /// Takes the logic_error storage by pointer and returns nothing, so no status check applies.
  /// </summary>
  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern void Destruct(std.logic_error* p0);

  /// <summary>
  /// Returns a raw sbyte pointer that new string(sbyte*) can copy into managed text.
  /// </summary>
  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern sbyte* What(std.logic_error* p0);

  /// <summary>
  /// Takes a uint after the object pointer and returns a void pointer.
  /// </summary>
  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern void* DeletingDestruct(std.logic_error* p0, uint p1);

  /// <summary>
  /// These extern sentry checks return a one-byte bool. The managed IsSentryOk overload at the end
  /// reads the ba.sentry flag directly instead of calling native code.
  /// </summary>
  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  public unsafe static extern bool IsSentryOk(std.bg.sentry* p0);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  public unsafe static extern bool IsSentryOk(std.bh.sentry* p0);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern void Destruct(std.bh._Sentry_base* p0);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  public unsafe static extern bool IsSentryOk(std.bi.sentry* p0);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern void Destruct(std.bi._Sentry_base* p0);

  /// <summary>
  /// The sentry constructors take the sentry storage first and the stream pointer second. The bh
  /// and bi sentry constructors also take a four-byte BOOL.
  /// </summary>
  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Runtime.CompilerServices.SpecialName(), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern std.bg._Sentry_base* Construct(std.bg._Sentry_base* p0, std.bg* p1);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern void Destruct(std.bg._Sentry_base* p0);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Runtime.CompilerServices.SpecialName(), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern std.bh._Sentry_base* Construct(std.bh._Sentry_base* p0, std.bh* p1);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Runtime.CompilerServices.SpecialName(), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern std.bi._Sentry_base* Construct(std.bi._Sentry_base* p0, std.bi* p1);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Runtime.CompilerServices.SpecialName(), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern std.j* CopyConstruct(std.j* p0, std.j* p1);

  /// <summary>
  /// LockBuffer and UnlockBuffer take the std.o pointer type that GetBuffer returns.
  /// </summary>
  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern void LockBuffer(std.o* p0);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern std.o* GetBuffer(std.f* p0);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern void UnlockBuffer(std.o* p0);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Runtime.CompilerServices.SpecialName(), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern std.logic_error* CopyConstruct(std.logic_error* p0, std.logic_error* p1);

  /// <summary>
  /// Each facet lookup takes a locale pointer and returns a differently typed pointer.
  /// </summary>
  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern std.u* UseFacetU(std.locale* p0);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern std.p* UseFacetP(std.locale* p0);

  /// <summary>
  /// The Concat overloads differ only in whether each operand is a struct pointer, a
  /// zero-terminated pointer or a single character. The C# compiler picks one from the static
  /// argument types at each call site.
  /// </summary>
  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern std.d* Concat(std.d* p0, std.d* p1, std.d* p2);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern std.d* Concat(std.d* p0, sbyte* p1, std.d* p2);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern std.d* Concat(std.d* p0, sbyte p1, std.d* p2);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern std.d* Concat(std.d* p0, std.d* p1, sbyte* p2);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern std.d* Concat(std.d* p0, std.d* p1, sbyte p2);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern std.e* Concat(std.e* p0, std.e* p1, std.e* p2);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern std.e* Concat(std.e* p0, ushort* p1, std.e* p2);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern std.e* Concat(std.e* p0, ushort p1, std.e* p2);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern std.e* Concat(std.e* p0, std.e* p1, ushort* p2);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern std.e* Concat(std.e* p0, std.e* p1, ushort p2);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern void Destruct(std.bh.sentry* p0);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern void Destruct(std.bi.sentry* p0);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Runtime.CompilerServices.SpecialName(), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern std.bg.sentry* Construct(std.bg.sentry* p0, std.bg* p1);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern void Destruct(std.bg.sentry* p0);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Runtime.CompilerServices.SpecialName(), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern std.bh.sentry* Construct(std.bh.sentry* p0, std.bh* p1, bool p2);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Runtime.CompilerServices.SpecialName(), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern std.bi.sentry* Construct(std.bi.sentry* p0, std.bi* p1, bool p2);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern std.ba* Flush(std.ba* p0);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern std.ba* GetTiedStream(std.f* p0);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  public unsafe static extern bool IsGood(std.ios_base* p0);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern void FinishOutput(std.ba* p0);

  /// <summary>
  /// Takes no arguments and returns a one-byte bool.
  /// </summary>
  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  public static extern bool UncaughtException();

  /// <summary>
  /// Same copy-constructor shape as the others: destination first, source second.
  /// </summary>
  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Runtime.CompilerServices.SpecialName(), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern std.length_error* CopyConstruct(std.length_error* p0, std.length_error* p1);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern void* DeletingDestruct(std.length_error* p0, uint p1);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern void Destruct(std.length_error* p0);

  /// <summary>
  /// Read, GetLine and Write each return the stream pointer type they were given, so calls can be
  /// chained on the result.
  /// </summary>
  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern std.bi* Read(std.bi* p0, std.d* p1);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern std.bi* GetLine(std.bi* p0, std.d* p1, sbyte p2);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern std.ba* Write(std.ba* p0, std.d* p1);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern std.bh* Read(std.bh* p0, std.e* p1);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern std.bh* GetLine(std.bh* p0, std.e* p1, ushort p2);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern std.bg* Write(std.bg* p0, std.e* p1);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern std.bi* GetLine(std.bi* p0, std.d* p1);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern std.bh* GetLine(std.bh* p0, std.e* p1);

  /// <summary>
  /// Parses a zero-terminated name and writes through a short pointer and an x_ts_nam_info pointer.
  /// </summary>
  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern int ParseName(sbyte* p0, short* p1, x_ts_nam_info* p2);

  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern int GetFieldInfo(short p0, tsfield_def* p1);

  /// <summary>
  /// Writes an int through its pointer argument, so the caller passes the address of an int.
  /// </summary>
  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern int GetVersion(int* p0);

  /// <summary>
  /// Takes a caller buffer pointer and an int, alongside the short that leads the call.
  /// </summary>
  [DllImport(EngineLibrary), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurityAttribute()]
  public unsafe static extern int GetFileName(short p0, sbyte* p1, int p2);

  /// <summary>
  /// Writes at most len bytes of the ANSI form of s into sz, followed by a zero byte at sz[len].
  /// The buffer must therefore hold len + 1 bytes. For example, "ABCDEF" with len 4 leaves "ABCD"
  /// and a terminator.
  /// </summary>
  public unsafe static void CopyToAnsiBuffer(string s, sbyte* sz, int len) {
    // Converts to the system ANSI code page in unmanaged memory. The temporary copy is released at
    // the end of this method.
    IntPtr handle = Marshal.StringToHGlobalAnsi(s);
    sbyte* chars = (sbyte*)handle.ToPointer();
    // The length limit makes this copy stop at len bytes even when the source is longer, in which
    // case no terminator is copied.
    strncpy(sz, chars, (uint)len);
    // This explicit terminator makes the result zero-terminated no matter how much strncpy copied.
    sz[len] = 0;
    // Freed only after strncpy has finished reading it. If strncpy or the write above throws, this
    // line is skipped and the temporary copy is not released.
    Marshal.FreeHGlobal(handle);
  }

  /// <summary>
  /// Stores the pointer to a fresh ANSI copy of s as an int in the first four bytes of c, so
  /// MarshalString needs at least four bytes. Every call must be matched by exactly one
  /// DestructMarshalString on the same c.
  /// </summary>
  [System.Runtime.CompilerServices.SpecialName()]
  public unsafe static MarshalString* ConstructMarshalString(MarshalString* c, string s) {
    IntPtr handle = Marshal.StringToHGlobalAnsi(s);
    *(int*)c = (int)handle.ToPointer();
    // Returns c itself, so the call can be used inline where a MarshalString pointer is expected.
    return c;
  }

  /// <summary>
  /// Frees the pointer that ConstructMarshalString stored in c. Reading GetMarshalStringValue
  /// afterwards yields a dangling pointer, and a second call would free the same block twice.
  /// </summary>
  public unsafe static void DestructMarshalString(MarshalString* c) {
    Marshal.FreeHGlobal(new IntPtr(*(int*)c));
  }

  /// <summary>
  /// Returns the stored pointer without copying, so it is valid only between ConstructMarshalString
  /// and DestructMarshalString.
  /// </summary>
  public unsafe static sbyte* GetMarshalStringValue(MarshalString* c) {
    return (sbyte*)*(int*)c;
  }

  /// <summary>
  /// With dupKey 0 and the invalid-key switch off, an invalid-key status returns false instead of
  /// throwing.
  /// </summary>
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  public static bool CheckStatus(int status) {
    return CheckStatus(status, 0, false);
  }

  /// <summary>
  /// Same defaults as the one-argument CheckStatus, using the tsio text source on the fatal band.
  /// </summary>
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  public static bool CheckTsioStatus(int status) {
    return CheckTsioStatus(status, 0, false);
  }

  /// <summary>
  /// Copies an engine file definition into a managed FileDef by reading fixed byte offsets. The
  /// xio_file_def layout must match these offsets exactly. Each string is read up to its first zero
  /// byte, so every native text slot must be terminated within its own bytes.
  /// </summary>
  public unsafe static void CopyFileDef(xio_file_def* fileDef, ref FileDef buffer) {
    buffer.FileDescription = new string((sbyte*)fileDef);
    buffer.AppAbbr = new string(((sbyte*)fileDef) + 29);
    buffer.AppVersion = new string(((sbyte*)fileDef) + 33);
    // A single byte cast through sbyte to char. Bytes above 127 are sign-extended, so 0xC1 becomes
    // char 0xFFC1, not 0xC1.
    buffer.FileType = (char)((sbyte*)fileDef)[43];
    // Read as ushort, unlike the signed short counts further down.
    buffer.FileCode = *(ushort*)(((sbyte*)fileDef) + 44);
    buffer.CountyCode = *(ushort*)(((sbyte*)fileDef) + 46);
    buffer.LanguageID = *(ushort*)(((sbyte*)fileDef) + 48);
    sbyte dctFlag;
    // The only flag here held in one byte rather than a short. Any nonzero byte gives true.
    if (*(byte*)(((sbyte*)fileDef) + 50) == 0)
      dctFlag = 0;
    else
      dctFlag = (sbyte)1;
    buffer.DctFile = dctFlag != 0;
    // Read at 51, 72 and 83. SecurityID must end before 72 and Password before 83, or the text
    // would run into the next slot.
    buffer.SecurityID = new string(((sbyte*)fileDef) + 51);
    buffer.Password = new string(((sbyte*)fileDef) + 72);
    buffer.FileName = new string(((sbyte*)fileDef) + 83);
    short numHeaders;
    // The counts sit at odd offsets such as 21 and 23, so the native layout has no two-byte
    // alignment. FileDescription must therefore be terminated before offset 21.
    numHeaders = *(short*)(((sbyte*)fileDef) + 21);
    buffer.NumHeaders = numHeaders;
    short numRecords;
    numRecords = *(short*)(((sbyte*)fileDef) + 23);
    buffer.NumRecords = numRecords;
    short numAltKeys;
    numAltKeys = *(short*)(((sbyte*)fileDef) + 25);
    buffer.NumAltKeys = numAltKeys;
    short numFields;
    numFields = *(short*)(((sbyte*)fileDef) + 27);
    buffer.NumFields = numFields;
    short numSecureDefs;
    // The security, authority and version values live in a separate block at 339 through 346,
    // after FileName's text.
    numSecureDefs = *(short*)(((sbyte*)fileDef) + 339);
    buffer.NumSecureDefs = numSecureDefs;
    short numAuthDefs;
    numAuthDefs = *(short*)(((sbyte*)fileDef) + 341);
    buffer.NumAuthDefs = numAuthDefs;
    ushort authDevelFlags;
    authDevelFlags = *(ushort*)(((sbyte*)fileDef) + 343);
    buffer.AuthDevelFlags = authDevelFlags;
    ushort internalVersion;
    internalVersion = *(ushort*)(((sbyte*)fileDef) + 345);
    buffer.InternalVersion = internalVersion;
  }

  /// <summary>
  /// Copies a record definition by fixed offsets. Text fills 0 through 51, and from 52 on every
  /// value is a two-byte short at an even offset. RecordDescription must end before 26 and
  /// KeyDescription before 52.
  /// </summary>
  public unsafe static void CopyRecordDef(xio_rec_def* recDef, ref RecordDef buffer) {
    buffer.RecordDescription = new string((sbyte*)recDef);
    buffer.KeyDescription = new string(((sbyte*)recDef) + 26);
    buffer.FileCode = *(short*)(((sbyte*)recDef) + 52);
    buffer.RecordNum = *(short*)(((sbyte*)recDef) + 54);
    buffer.NumRangeLevels = *(short*)(((sbyte*)recDef) + 56);
    buffer.NumTotalLevels = *(short*)(((sbyte*)recDef) + 58);
    // Each ref local aliases the caller's buffer, so writing through it updates the same struct
    // that buffer refers to. It is not a separate copy.
    ref RecordDef auditTrailRef = ref buffer;
    sbyte auditTrailFlag;
    // A short flag. Any nonzero value, such as -1 or 2, becomes true, and only 0 gives false.
    if (*(short*)(((sbyte*)recDef) + 60) == 0)
      auditTrailFlag = 0;
    else
      auditTrailFlag = (sbyte)1;
    auditTrailRef.AuditTrail = auditTrailFlag != 0;
    ref RecordDef attachmentsRef = ref buffer;
    sbyte attachmentsFlag;
    if (*(short*)(((sbyte*)recDef) + 62) == 0)
      attachmentsFlag = 0;
    else
      attachmentsFlag = (sbyte)1;
    attachmentsRef.Attachments = attachmentsFlag != 0;
    ref RecordDef noReportRef = ref buffer;
    sbyte noReportFlag;
    if (*(short*)(((sbyte*)recDef) + 64) == 0)
      noReportFlag = 0;
    else
      noReportFlag = (sbyte)1;
    noReportRef.NoReport = noReportFlag != 0;
    // Option and country values are copied as raw shorts, with no check of their range.
    short odbcOptions;
    odbcOptions = *(short*)(((sbyte*)recDef) + 66);
    buffer.OdbcOptions = odbcOptions;
    short dpOptions;
    dpOptions = *(short*)(((sbyte*)recDef) + 68);
    buffer.DpOptions = dpOptions;
    short countryCode;
    countryCode = *(short*)(((sbyte*)recDef) + 70);
    buffer.CountryCode = countryCode;
    ref RecordDef extendedEditionRef = ref buffer;
    sbyte extendedEditionFlag;
    if (*(short*)(((sbyte*)recDef) + 72) == 0)
      extendedEditionFlag = 0;
    else
      extendedEditionFlag = (sbyte)1;
    extendedEditionRef.ExtendedEditionOnly = extendedEditionFlag != 0;
    ref RecordDef customRecordRef = ref buffer;
    sbyte customRecordFlag;
    if (*(short*)(((sbyte*)recDef) + 74) == 0)
      customRecordFlag = 0;
    else
      customRecordFlag = (sbyte)1;
    customRecordRef.CustomRecord = customRecordFlag != 0;
    // StartField and NumFields give a span of field numbers. Nothing here checks that span against
    // the file's field count.
    short startField;
    startField = *(short*)(((sbyte*)recDef) + 76);
    buffer.StartField = startField;
    short numFields;
    numFields = *(short*)(((sbyte*)recDef) + 78);
    buffer.NumFields = numFields;
    short numKeyFields;
    numKeyFields = *(short*)(((sbyte*)recDef) + 80);
    buffer.NumKeyFields = numKeyFields;
    short numDataFields;
    numDataFields = *(short*)(((sbyte*)recDef) + 82);
    buffer.NumDataFields = numDataFields;
    short writeOptimize;
    writeOptimize = *(short*)(((sbyte*)recDef) + 84);
    buffer.WriteOptimize = writeOptimize;
  }

  /// <summary>
  /// Copies a header definition. HeaderDescription must be terminated before offset 26, where the
  /// shorts begin.
  /// </summary>
  public unsafe static void CopyHeadDef(xio_head_def* headDef, ref HeadDef buffer) {
    buffer.HeaderDescription = new string((sbyte*)headDef);
    short startField;
    startField = *(short*)(((sbyte*)headDef) + 26);
    buffer.StartField = startField;
    short numFields;
    numFields = *(short*)(((sbyte*)headDef) + 28);
    buffer.NumFields = numFields;
    // The same nonzero-means-true rule as in CopyRecordDef, applied to the header flags at 30
    // through 43.
    ref HeadDef auditTrailRef = ref buffer;
    sbyte auditTrailFlag;
    if (*(short*)(((sbyte*)headDef) + 30) == 0)
      auditTrailFlag = 0;
    else
      auditTrailFlag = (sbyte)1;
    auditTrailRef.AuditTrail = auditTrailFlag != 0;
    ref HeadDef noReportRef = ref buffer;
    sbyte noReportFlag;
    if (*(short*)(((sbyte*)headDef) + 32) == 0)
      noReportFlag = 0;
    else
      noReportFlag = (sbyte)1;
    noReportRef.NoReport = noReportFlag != 0;
    short odbcOptions;
    odbcOptions = *(short*)(((sbyte*)headDef) + 34);
    buffer.OdbcOptions = odbcOptions;
    short dpOptions;
    dpOptions = *(short*)(((sbyte*)headDef) + 36);
    buffer.DpOptions = dpOptions;
    short countryCode;
    countryCode = *(short*)(((sbyte*)headDef) + 38);
    buffer.CountryCode = countryCode;
    ref HeadDef extendedEditionRef = ref buffer;
    sbyte extendedEditionFlag;
    if (*(short*)(((sbyte*)headDef) + 40) == 0)
      extendedEditionFlag = 0;
    else
      extendedEditionFlag = (sbyte)1;
    extendedEditionRef.ExtendedEditionOnly = extendedEditionFlag != 0;
    ref HeadDef customHeaderRef = ref buffer;
    sbyte customHeaderFlag;
    if (*(short*)(((sbyte*)headDef) + 42) == 0)
      customHeaderFlag = 0;
    else
      customHeaderFlag = (sbyte)1;
    customHeaderRef.CustomHeader = customHeaderFlag != 0;
  }

  /// <summary>
  /// Copies a key definition. KeyDescription starts at 0 and must end before offset 51, where the
  /// fifteen field-number slots begin.
  /// </summary>
  public unsafe static void CopyKeyDef(xio_key_def* keyDef, ref KeyDef buffer) {
    buffer.KeyDescription = new string((sbyte*)keyDef);
    short recordNum;
    // RecordNum and NumFields sit after the field slots, at 97 and 99, although they are read
    // first.
    recordNum = *(short*)(((sbyte*)keyDef) + 97);
    buffer.RecordNum = recordNum;
    short numFields;
    numFields = *(short*)(((sbyte*)keyDef) + 99);
    buffer.NumFields = numFields;
    short fieldNum1;
    // All fifteen slots, at 51 through 79 in steps of two, are copied whatever NumFields says.
    // Slots beyond NumFields keep whatever the native struct holds.
    fieldNum1 = *(short*)(((sbyte*)keyDef) + 51);
    buffer.FieldNum1 = fieldNum1;
    short fieldNum2;
    fieldNum2 = *(short*)(((sbyte*)keyDef) + 53);
    buffer.FieldNum2 = fieldNum2;
    short fieldNum3;
    fieldNum3 = *(short*)(((sbyte*)keyDef) + 55);
    buffer.FieldNum3 = fieldNum3;
    short fieldNum4;
    fieldNum4 = *(short*)(((sbyte*)keyDef) + 57);
    buffer.FieldNum4 = fieldNum4;
    short fieldNum5;
    fieldNum5 = *(short*)(((sbyte*)keyDef) + 59);
    buffer.FieldNum5 = fieldNum5;
    short fieldNum6;
    fieldNum6 = *(short*)(((sbyte*)keyDef) + 61);
    buffer.FieldNum6 = fieldNum6;
    short fieldNum7;
    fieldNum7 = *(short*)(((sbyte*)keyDef) + 63);
    buffer.FieldNum7 = fieldNum7;
    short fieldNum8;
    fieldNum8 = *(short*)(((sbyte*)keyDef) + 65);
    buffer.FieldNum8 = fieldNum8;
    short fieldNum9;
    fieldNum9 = *(short*)(((sbyte*)keyDef) + 67);
    buffer.FieldNum9 = fieldNum9;
    short fieldNum10;
    fieldNum10 = *(short*)(((sbyte*)keyDef) + 69);
    buffer.FieldNum10 = fieldNum10;
    short fieldNum11;
    fieldNum11 = *(short*)(((sbyte*)keyDef) + 71);
    buffer.FieldNum11 = fieldNum11;
    short fieldNum12;
    fieldNum12 = *(short*)(((sbyte*)keyDef) + 73);
    buffer.FieldNum12 = fieldNum12;
    short fieldNum13;
    fieldNum13 = *(short*)(((sbyte*)keyDef) + 75);
    buffer.FieldNum13 = fieldNum13;
    short fieldNum14;
    fieldNum14 = *(short*)(((sbyte*)keyDef) + 77);
    buffer.FieldNum14 = fieldNum14;
    short fieldNum15;
    fieldNum15 = *(short*)(((sbyte*)keyDef) + 79);
    buffer.FieldNum15 = fieldNum15;
    short fileCode;
    fileCode = *(short*)(((sbyte*)keyDef) + 81);
    buffer.FileCode = fileCode;
    short numRangeLevels;
    numRangeLevels = *(short*)(((sbyte*)keyDef) + 83);
    buffer.NumRangeLevels = numRangeLevels;
    short numTotalLevels;
    numTotalLevels = *(short*)(((sbyte*)keyDef) + 85);
    buffer.NumTotalLevels = numTotalLevels;
    // The five key flags at 87 through 96 each become true for any nonzero short.
    ref KeyDef omitNullsRef = ref buffer;
    sbyte omitNullsFlag;
    if (*(short*)(((sbyte*)keyDef) + 87) == 0)
      omitNullsFlag = 0;
    else
      omitNullsFlag = (sbyte)1;
    omitNullsRef.OmitNulls = omitNullsFlag != 0;
    ref KeyDef duplicatesRef = ref buffer;
    sbyte duplicatesFlag;
    if (*(short*)(((sbyte*)keyDef) + 89) == 0)
      duplicatesFlag = 0;
    else
      duplicatesFlag = (sbyte)1;
    duplicatesRef.Duplicates = duplicatesFlag != 0;
    ref KeyDef noReportRef = ref buffer;
    sbyte noReportFlag;
    if (*(short*)(((sbyte*)keyDef) + 91) == 0)
      noReportFlag = 0;
    else
      noReportFlag = (sbyte)1;
    noReportRef.NoReport = noReportFlag != 0;
    ref KeyDef inactiveRef = ref buffer;
    sbyte inactiveFlag;
    if (*(short*)(((sbyte*)keyDef) + 93) == 0)
      inactiveFlag = 0;
    else
      inactiveFlag = (sbyte)1;
    inactiveRef.Inactive = inactiveFlag != 0;
    ref KeyDef customKeyRef = ref buffer;
    sbyte customKeyFlag;
    if (*(short*)(((sbyte*)keyDef) + 95) == 0)
      customKeyFlag = 0;
    else
      customKeyFlag = (sbyte)1;
    customKeyRef.CustomKey = customKeyFlag != 0;
  }

  /// <summary>
  /// Copies a field definition, mostly two-byte values from offset 34 to 129. GetFieldDataType then
  /// reads the same native struct through its named members to set DataType.
  /// </summary>
  public unsafe static void CopyFieldDef(xio_fld_def* fldDef, ref FieldDef buffer) {
    // FieldName starts at 0 and must end before offset 8, where FieldDescription begins.
    // FieldDescription in turn must end before the type code at 34.
    buffer.FieldName = new string((sbyte*)fldDef);
    buffer.FieldDescription = new string(((sbyte*)fldDef) + 8);
    short classType;
    classType = *(short*)(((sbyte*)fldDef) + 38);
    buffer.ClassType = classType;
    short classNum;
    classNum = *(short*)(((sbyte*)fldDef) + 40);
    buffer.ClassNum = classNum;
    short fieldTypeCode;
    // The type code at 34 is converted to text by Tables.FieldTypeToString. The raw code itself is
    // not kept in the buffer.
    fieldTypeCode = *(short*)(((sbyte*)fldDef) + 34);
    string fieldType;
    fieldType = Tables.FieldTypeToString(fieldTypeCode);
    buffer.FieldType = fieldType;
    short fieldLength;
    fieldLength = *(short*)(((sbyte*)fldDef) + 36);
    buffer.FieldLength = fieldLength;
    // From here on, every flag turns a nonzero short into true, and each ref alias writes into the
    // caller's buffer.
    ref FieldDef primaryKeyRef = ref buffer;
    sbyte primaryKeyFlag;
    if (*(short*)(((sbyte*)fldDef) + 42) == 0)
      primaryKeyFlag = 0;
    else
      primaryKeyFlag = (sbyte)1;
    primaryKeyRef.PrimaryKeyField = primaryKeyFlag != 0;
    short code;
    code = *(short*)(((sbyte*)fldDef) + 44);
    buffer.Code = code;
    ref FieldDef formattedRef = ref buffer;
    sbyte formattedFlag;
    if (*(short*)(((sbyte*)fldDef) + 46) == 0)
      formattedFlag = 0;
    else
      formattedFlag = (sbyte)1;
    formattedRef.Formatted = formattedFlag != 0;
    short sectionNum;
    sectionNum = *(short*)(((sbyte*)fldDef) + 48);
    buffer.SectionNum = sectionNum;
    ref FieldDef miscellaneousRef = ref buffer;
    sbyte miscellaneousFlag;
    if (*(short*)(((sbyte*)fldDef) + 50) == 0)
      miscellaneousFlag = 0;
    else
      miscellaneousFlag = (sbyte)1;
    miscellaneousRef.Miscellaneous = miscellaneousFlag != 0;
    ref FieldDef pluralDescRef = ref buffer;
    sbyte pluralDescFlag;
    if (*(short*)(((sbyte*)fldDef) + 56) == 0)
      pluralDescFlag = 0;
    else
      pluralDescFlag = (sbyte)1;
    pluralDescRef.PluralDesc = pluralDescFlag != 0;
    short descriptionBreak;
    descriptionBreak = *(short*)(((sbyte*)fldDef) + 58);
    buffer.DescriptionBreak = descriptionBreak;
    short defaultWidth;
    defaultWidth = *(short*)(((sbyte*)fldDef) + 60);
    buffer.DefaultWidth = defaultWidth;
    short minHeadWidth;
    minHeadWidth = *(short*)(((sbyte*)fldDef) + 62);
    buffer.MinHeadWidth = minHeadWidth;
    short countryCode;
    countryCode = *(short*)(((sbyte*)fldDef) + 64);
    buffer.CountryCode = countryCode;
    ref FieldDef noReportRef = ref buffer;
    sbyte noReportFlag;
    if (*(short*)(((sbyte*)fldDef) + 66) == 0)
      noReportFlag = 0;
    else
      noReportFlag = (sbyte)1;
    noReportRef.NoReport = noReportFlag != 0;
    short odbcOptions;
    odbcOptions = *(short*)(((sbyte*)fldDef) + 68);
    buffer.OdbcOptions = odbcOptions;
    ref FieldDef auditRequiredRef = ref buffer;
    sbyte auditRequiredFlag;
    if (*(short*)(((sbyte*)fldDef) + 70) == 0)
      auditRequiredFlag = 0;
    else
      auditRequiredFlag = (sbyte)1;
    auditRequiredRef.AuditRequired = auditRequiredFlag != 0;
    ref FieldDef noDeleteRef = ref buffer;
    sbyte noDeleteFlag;
    if (*(short*)(((sbyte*)fldDef) + 72) == 0)
      noDeleteFlag = 0;
    else
      noDeleteFlag = (sbyte)1;
    noDeleteRef.NoDelete = noDeleteFlag != 0;
    ref FieldDef verifyRef = ref buffer;
    sbyte verifyFlag;
    if (*(short*)(((sbyte*)fldDef) + 74) == 0)
      verifyFlag = 0;
    else
      verifyFlag = (sbyte)1;
    verifyRef.Verify = verifyFlag != 0;
    ref FieldDef requiredRef = ref buffer;
    sbyte requiredFlag;
    if (*(short*)(((sbyte*)fldDef) + 76) == 0)
      requiredFlag = 0;
    else
      requiredFlag = (sbyte)1;
    requiredRef.Required = requiredFlag != 0;
    ref FieldDef extendedEditionRef = ref buffer;
    sbyte extendedEditionFlag;
    if (*(short*)(((sbyte*)fldDef) + 78) == 0)
      extendedEditionFlag = 0;
    else
      extendedEditionFlag = (sbyte)1;
    extendedEditionRef.ExtendedEditionOnly = extendedEditionFlag != 0;
    ref FieldDef alphaTextTypeRef = ref buffer;
    sbyte alphaTextTypeFlag;
    if (*(short*)(((sbyte*)fldDef) + 80) == 0)
      alphaTextTypeFlag = 0;
    else
      alphaTextTypeFlag = (sbyte)1;
    alphaTextTypeRef.AlphaTextType = alphaTextTypeFlag;
    ref FieldDef alphaRightJustifyRef = ref buffer;
    sbyte alphaRightJustifyFlag;
    if (*(short*)(((sbyte*)fldDef) + 82) == 0)
      alphaRightJustifyFlag = 0;
    else
      alphaRightJustifyFlag = (sbyte)1;
    alphaRightJustifyRef.AlphaRightJustify = alphaRightJustifyFlag != 0;
    ref FieldDef alphaCapitalsRef = ref buffer;
    sbyte alphaCapitalsFlag;
    if (*(short*)(((sbyte*)fldDef) + 84) == 0)
      alphaCapitalsFlag = 0;
    else
      alphaCapitalsFlag = (sbyte)1;
    alphaCapitalsRef.AlphaCapitals = alphaCapitalsFlag != 0;
    ref FieldDef alphaSwitchNameRef = ref buffer;
    sbyte alphaSwitchNameFlag;
    if (*(short*)(((sbyte*)fldDef) + 86) == 0)
      alphaSwitchNameFlag = 0;
    else
      alphaSwitchNameFlag = (sbyte)1;
    alphaSwitchNameRef.AlphaSwitchName = alphaSwitchNameFlag != 0;
    ref FieldDef alphaChoiceRef = ref buffer;
    sbyte alphaChoiceFlag;
    if (*(short*)(((sbyte*)fldDef) + 88) == 0)
      alphaChoiceFlag = 0;
    else
      alphaChoiceFlag = (sbyte)1;
    alphaChoiceRef.AlphaChoice = alphaChoiceFlag != 0;
    ref FieldDef alphaOperatorStampRef = ref buffer;
    sbyte alphaOperatorStampFlag;
    if (*(short*)(((sbyte*)fldDef) + 90) == 0)
      alphaOperatorStampFlag = 0;
    else
      alphaOperatorStampFlag = (sbyte)1;
    alphaOperatorStampRef.AlphaOperatorStamp = alphaOperatorStampFlag != 0;
    // Decimal and suppress places are copied as raw shorts. Nothing here relates them to
    // FieldLength.
    short numericDecimalPlaces;
    numericDecimalPlaces = *(short*)(((sbyte*)fldDef) + 92);
    buffer.NumericDecimalPlaces = numericDecimalPlaces;
    short numericSuppressPlaces;
    numericSuppressPlaces = *(short*)(((sbyte*)fldDef) + 94);
    buffer.NumericSuppressPlaces = numericSuppressPlaces;
    ref FieldDef numericSignedRef = ref buffer;
    sbyte numericSignedFlag;
    if (*(short*)(((sbyte*)fldDef) + 96) == 0)
      numericSignedFlag = 0;
    else
      numericSignedFlag = (sbyte)1;
    numericSignedRef.NumericSigned = numericSignedFlag != 0;
    ref FieldDef numericPercentRef = ref buffer;
    sbyte numericPercentFlag;
    if (*(short*)(((sbyte*)fldDef) + 98) == 0)
      numericPercentFlag = 0;
    else
      numericPercentFlag = (sbyte)1;
    numericPercentRef.NumericPercent = numericPercentFlag != 0;
    ref FieldDef numericTotalRef = ref buffer;
    sbyte numericTotalFlag;
    if (*(short*)(((sbyte*)fldDef) + 100) == 0)
      numericTotalFlag = 0;
    else
      numericTotalFlag = (sbyte)1;
    numericTotalRef.NumericTotal = numericTotalFlag != 0;
    ref FieldDef numericCommasRef = ref buffer;
    sbyte numericCommasFlag;
    if (*(short*)(((sbyte*)fldDef) + 102) == 0)
      numericCommasFlag = 0;
    else
      numericCommasFlag = (sbyte)1;
    numericCommasRef.NumericCommas = numericCommasFlag != 0;
    ref FieldDef numericPrintZeroRef = ref buffer;
    sbyte numericPrintZeroFlag;
    if (*(short*)(((sbyte*)fldDef) + 104) == 0)
      numericPrintZeroFlag = 0;
    else
      numericPrintZeroFlag = (sbyte)1;
    numericPrintZeroRef.NumericPrintZero = numericPrintZeroFlag != 0;
    ref FieldDef numericNonZeroRef = ref buffer;
    sbyte numericNonZeroFlag;
    if (*(short*)(((sbyte*)fldDef) + 106) == 0)
      numericNonZeroFlag = 0;
    else
      numericNonZeroFlag = (sbyte)1;
    numericNonZeroRef.NumericNonZero = numericNonZeroFlag != 0;
    ref FieldDef dateMonthYearRef = ref buffer;
    sbyte dateMonthYearFlag;
    if (*(short*)(((sbyte*)fldDef) + 110) == 0)
      dateMonthYearFlag = 0;
    else
      dateMonthYearFlag = (sbyte)1;
    dateMonthYearRef.DateMonthYear = dateMonthYearFlag != 0;
    ref FieldDef dateStampRef = ref buffer;
    sbyte dateStampFlag;
    if (*(short*)(((sbyte*)fldDef) + 112) == 0)
      dateStampFlag = 0;
    else
      dateStampFlag = (sbyte)1;
    dateStampRef.DateStamp = dateStampFlag != 0;
    ref FieldDef timeElapsedRef = ref buffer;
    sbyte timeElapsedFlag;
    if (*(short*)(((sbyte*)fldDef) + 114) == 0)
      timeElapsedFlag = 0;
    else
      timeElapsedFlag = (sbyte)1;
    timeElapsedRef.TimeElapsed = timeElapsedFlag != 0;
    ref FieldDef timeStampRef = ref buffer;
    sbyte timeStampFlag;
    if (*(short*)(((sbyte*)fldDef) + 116) == 0)
      timeStampFlag = 0;
    else
      timeStampFlag = (sbyte)1;
    timeStampRef.TimeStamp = timeStampFlag != 0;
    // NumItems, InitialValue and Bytes are plain shorts at 118, 120 and 122.
    short numItems;
    numItems = *(short*)(((sbyte*)fldDef) + 118);
    buffer.NumItems = numItems;
    short initialValue;
    initialValue = *(short*)(((sbyte*)fldDef) + 120);
    buffer.InitialValue = initialValue;
    short bytes;
    bytes = *(short*)(((sbyte*)fldDef) + 122);
    buffer.Bytes = bytes;
    ref FieldDef customFieldRef = ref buffer;
    sbyte customFieldFlag;
    if (*(short*)(((sbyte*)fldDef) + 124) == 0)
      customFieldFlag = 0;
    else
      customFieldFlag = (sbyte)1;
    customFieldRef.CustomField = customFieldFlag != 0;
    ref FieldDef encryptedRef = ref buffer;
    sbyte encryptedFlag;
    if (*(short*)(((sbyte*)fldDef) + 126) == 0)
      encryptedFlag = 0;
    else
      encryptedFlag = (sbyte)1;
    encryptedRef.Encrypted = encryptedFlag != 0;
    // SortFlag stays a raw short rather than becoming a bool like the flags above.
    short sortFlag;
    sortFlag = *(short*)(((sbyte*)fldDef) + 128);
    buffer.SortFlag = sortFlag;
    System.Type dataType;
    // DataType is derived by GetFieldDataType from the whole native definition, so it depends on
    // values that are already set in fldDef, not on the buffer filled above.
    dataType = GetFieldDataType(fldDef);
    buffer.DataType = dataType;
  }

  /// <summary>
  /// Both pointers must point to zero-terminated text, such as the two buffers GetItemAlpha or
  /// tsio_get_item_alpha fill.
  /// </summary>
  public unsafe static void CopyItemAlpha(sbyte* abbr, sbyte* desc, ref ItemAlpha buffer) {
    buffer.ItemAbbr = new string(abbr);
    buffer.ItemDesc = new string(desc);
  }

  /// <summary>
  /// Copies a security definition. SecureDescription must end before offset 51, where RecordNum
  /// starts.
  /// </summary>
  public unsafe static void CopySecureDef(xio_rls_secure_def* secureDef, ref SecureDef buffer) {
    buffer.SecureDescription = new string((sbyte*)secureDef);
    short recordNum;
    recordNum = *(short*)(((sbyte*)secureDef) + 51);
    buffer.RecordNum = recordNum;
    short secureIdFieldNum;
    secureIdFieldNum = *(short*)(((sbyte*)secureDef) + 55);
    buffer.SecureIDFieldNum = secureIdFieldNum;
    short enabledHeaderNum;
    enabledHeaderNum = *(short*)(((sbyte*)secureDef) + 57);
    buffer.EnabledHeaderNum = enabledHeaderNum;
    short enabledFieldNum;
    enabledFieldNum = *(short*)(((sbyte*)secureDef) + 59);
    buffer.EnabledFieldNum = enabledFieldNum;
    short descFieldNum;
    descFieldNum = *(short*)(((sbyte*)secureDef) + 61);
    buffer.DescFieldNum = descFieldNum;
    ref SecureDef indirectRef = ref buffer;
    sbyte indirectFlag;
    // The Indirect flag lies at 53, between RecordNum and SecureIDFieldNum, although it is read
    // after them.
    if (*(short*)(((sbyte*)secureDef) + 53) == 0)
      indirectFlag = 0;
    else
      indirectFlag = (sbyte)1;
    indirectRef.Indirect = indirectFlag != 0;
    string indirectSecureFileAbbr;
    // The abbreviation begins at 63 and IndirectSecureNum at 67, so the abbreviation and its
    // terminator must fit in four bytes.
    indirectSecureFileAbbr = new string(((sbyte*)secureDef) + 63);
    buffer.IndirectSecureFileAbbr = indirectSecureFileAbbr;
    short indirectSecureNum;
    indirectSecureNum = *(short*)(((sbyte*)secureDef) + 67);
    buffer.IndirectSecureNum = indirectSecureNum;
  }

  /// <summary>
  /// Copies an authority definition. AuthDescription must end before offset 81, and SecFileAbbr, at
  /// 87, must end before SecNum at 91.
  /// </summary>
  public unsafe static void CopyAuthDef(xio_rls_auth_def* authDef, ref AuthDef buffer) {
    buffer.AuthDescription = new string((sbyte*)authDef);
    short recordNum;
    recordNum = *(short*)(((sbyte*)authDef) + 81);
    buffer.RecordNum = recordNum;
    short fileCode;
    fileCode = *(short*)(((sbyte*)authDef) + 83);
    buffer.FileCode = fileCode;
    short authType;
    authType = *(short*)(((sbyte*)authDef) + 85);
    buffer.AuthType = authType;
    string secFileAbbr;
    secFileAbbr = new string(((sbyte*)authDef) + 87);
    buffer.SecFileAbbr = secFileAbbr;
    short secNum;
    secNum = *(short*)(((sbyte*)authDef) + 91);
    buffer.SecNum = secNum;
    short numFields;
    // NumFields sits at 113, after the ten field slots it counts, yet all ten slots are copied
    // regardless of it.
    numFields = *(short*)(((sbyte*)authDef) + 113);
    buffer.NumFields = numFields;
    // The ten field slots run from 93 to 111 in two-byte steps.
    short fieldNum1;
    fieldNum1 = *(short*)(((sbyte*)authDef) + 93);
    buffer.FieldNum1 = fieldNum1;
    short fieldNum2;
    fieldNum2 = *(short*)(((sbyte*)authDef) + 95);
    buffer.FieldNum2 = fieldNum2;
    short fieldNum3;
    fieldNum3 = *(short*)(((sbyte*)authDef) + 97);
    buffer.FieldNum3 = fieldNum3;
    short fieldNum4;
    fieldNum4 = *(short*)(((sbyte*)authDef) + 99);
    buffer.FieldNum4 = fieldNum4;
    short fieldNum5;
    fieldNum5 = *(short*)(((sbyte*)authDef) + 101);
    buffer.FieldNum5 = fieldNum5;
    short fieldNum6;
    fieldNum6 = *(short*)(((sbyte*)authDef) + 103);
    buffer.FieldNum6 = fieldNum6;
    short fieldNum7;
    fieldNum7 = *(short*)(((sbyte*)authDef) + 105);
    buffer.FieldNum7 = fieldNum7;
    short fieldNum8;
    fieldNum8 = *(short*)(((sbyte*)authDef) + 107);
    buffer.FieldNum8 = fieldNum8;
    short fieldNum9;
    fieldNum9 = *(short*)(((sbyte*)authDef) + 109);
    buffer.FieldNum9 = fieldNum9;
    short fieldNum10;
    fieldNum10 = *(short*)(((sbyte*)authDef) + 111);
    buffer.FieldNum10 = fieldNum10;
    ref AuthDef multipleAuthRowsRef = ref buffer;
    sbyte multipleAuthRowsFlag;
    // Both row flags, at 115 and 117, become true for any nonzero short.
    if (*(short*)(((sbyte*)authDef) + 115) == 0)
      multipleAuthRowsFlag = 0;
    else
      multipleAuthRowsFlag = (sbyte)1;
    multipleAuthRowsRef.MultipleAuthRows = multipleAuthRowsFlag != 0;
    ref AuthDef passAuthAllRowsRef = ref buffer;
    sbyte passAuthAllRowsFlag;
    if (*(short*)(((sbyte*)authDef) + 117) == 0)
      passAuthAllRowsFlag = 0;
    else
      passAuthAllRowsFlag = (sbyte)1;
    passAuthAllRowsRef.PassAuthAllRows = passAuthAllRowsFlag != 0;
  }

  /// <summary>
  /// dupKey is not used in the bands handled here. It is passed untouched to InterpretStatus
  /// together with the invalid-key switch.
  /// </summary>
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  public unsafe static bool CheckStatus(int status, short dupKey, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool throwExceptionOnInvalidKey) {
    // Status codes split into three bands. Zero is the only value answered here with true. The
    // values -99 and -98 throw a DataException that carries the engine's last error text. Every
    // other value, positive, from -97 to -1, or below -99, goes to InterpretStatus together with
    // dupKey and the invalid-key switch. For example, -98 passes the first test because -98 >= -99,
    // fails the second because -98 > -98 is false, and so throws. -97 passes both tests, is not
    // zero, and falls through to InterpretStatus. -100 fails the first test and also reaches
    // InterpretStatus.
    if (status >= -99) {
      if (status > -98) {
        if (status == 0) {
          return true;
        }
      } else {
        // The native error text is copied before the throw, and GetLastErrorText is consulted only
        // on this fatal band.
        string errorText = new string(GetLastErrorText());
        throw new DataException(string.Format("Exception caught by Solvinor.Net Data Accessor. {0}", errorText));
      }
    }
    // Nonzero statuses outside the -99/-98 band are never judged here. Whether they count as
    // success, failure or an exception is decided entirely by InterpretStatus.
    return InterpretStatus(status, dupKey, throwExceptionOnInvalidKey);
  }

  /// <summary>
  /// The status check of the tsio calls: the same bands as CheckStatus, with the failure text from
  /// tsio_get_abort_code.
  /// </summary>
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  public unsafe static bool CheckTsioStatus(int status, short dupKey, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool throwExceptionOnInvalidKey) {
    // Zero is the single success value, checked first so that the common path makes no further
    // tests.
    if (status == 0)
      return true;
    // The same fatal pair as CheckStatus, but written as two equality tests and taking its text
    // from tsio_get_abort_code.
    if (status == -99 || status == -98) {
      // 256 bytes on the stack, released when the method exits. The abort text, terminator
      // included, must fit in them.
      sbyte* abortText = stackalloc sbyte[256];
      // Starting with a zero byte means the message ends with empty text if tsio_get_abort_code
      // writes nothing.
      abortText[0] = 0;
      // The bool result is ignored. Only the buffer contents reach the exception.
      tsio_get_abort_code(abortText);
      throw new DataException(string.Format("The data engine failed. {0}", new string(abortText)));
    }
    // Every other nonzero code, positive or negative, is judged by InterpretStatus.
    return InterpretStatus(status, dupKey, throwExceptionOnInvalidKey);
  }

  /// <summary>
  /// Judges every nonzero status that CheckStatus and CheckTsioStatus hand on: end-of-file gives
  /// false, an invalid key throws only when asked to and gives false otherwise, any other status
  /// throws with its error code.
  /// </summary>
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  public static bool InterpretStatus(int status, short dupKey, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool throwExceptionOnInvalidKey) {
    // UNKNOWN is kept when status is not one of the enum's defined values.
    tsDataInterfaces.tsErrorCodes code = tsDataInterfaces.tsErrorCodes.UNKNOWN;
    // For example, a status of 9999 that matches no member stays UNKNOWN and ends in the throw
    // with the message "The data engine returned status 9999 (UNKNOWN)."
    if (Enum.IsDefined(typeof(tsDataInterfaces.tsErrorCodes), status))
      code = (tsDataInterfaces.tsErrorCodes)status;
    // End-of-file is never an error here, whatever the invalid-key switch says.
    if (code == tsDataInterfaces.tsErrorCodes.END_OF_FILE)
      return false;
    // With the switch on, an invalid key falls through to the throw below like any other code.
    if (code == tsDataInterfaces.tsErrorCodes.INVALID_KEY && !throwExceptionOnInvalidKey)
      return false;
    // The status is cast to short for the exception, so values outside -32768 to 32767 wrap. For
    // example, 70000 is stored as 4464, while the message still shows 70000.
    throw new TSMarshalDataException((short)status, string.Format("The data engine returned status {0} ({1}).", status, code), code);
  }

  /// <summary>
  /// The managed type that GetFieldValue returns for a field of this definition.
  /// </summary>
  public unsafe static System.Type GetFieldDataType(xio_fld_def* fldDef) {
    // Picks a managed type from the native field_type code. Codes 0 and 5 both map to string, and
    // any code not listed gives null.
    switch (fldDef->field_type) {
    case 0:
    case 5:
      return typeof(string);
    case 1:
      // A nonzero bcd_sensitive value overrides the stored length, so such numerics are always
      // double.
      if (fldDef->bcd_sensitive != 0)
        return typeof(double);
      // Otherwise the stored length and the signed flag choose the integer width. For example,
      // length 3 with signed set gives int, and length 2 unsigned gives ushort.
      switch (fldDef->field_stored_len) {
      case 1:
        return fldDef->signed != 0 ? typeof(sbyte) : typeof(byte);
      case 2:
        return fldDef->signed != 0 ? typeof(short) : typeof(ushort);
      case 3:
      case 4:
        return fldDef->signed != 0 ? typeof(int) : typeof(uint);
      // Any other length, such as 8, falls back to double.
      default:
        return typeof(double);
      }
    case 2:
      return typeof(bool);
    case 3:
    case 4:
      return typeof(DateTime);
    case 6:
      return typeof(uint);
    case 7:
    case 8:
    case 9:
      return typeof(short);
    case 10:
      return typeof(byte[]);
    // Callers must handle null for type codes outside 0 through 10.
    default:
      return null;
    }
  }

  /// <summary>
  /// Returns 1 when bit 0 of mode is clear and 0 when it is set. Mode 0 gives 1, mode 1 gives 0,
  /// and mode 2 gives 1.
  /// </summary>
  public static ushort CursorModeToWriteFlag(CursorMode mode) {
    return (ushort)(~(int)mode & 1);
  }

  /// <summary>
  /// Bit 2 takes priority and gives 1. Otherwise the result is mode masked with 2, so it is 0 or 2,
  /// not 0 or 1.
  /// </summary>
  public static ushort CursorModeToLockFlag(CursorMode mode) {
    if (((int)mode & 4) != 0)
      return 1;
    // For example, mode 2 returns 2, mode 3 returns 2, mode 6 returns 1 from the test above, and
    // mode 1 returns 0.
    return (ushort)((int)mode & 2);
  }

  /// <summary>
  /// Fixes dupKey at 0 and passes only the caller's invalid-key switch.
  /// </summary>
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  public static bool CheckStatus(int status, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool throwExceptionOnInvalidKey) {
    return CheckStatus(status, 0, throwExceptionOnInvalidKey);
  }

  /// <summary>
  /// The tsio counterpart of the overload above, with the same fixed dupKey of 0.
  /// </summary>
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  public static bool CheckTsioStatus(int status, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool throwExceptionOnInvalidKey) {
    return CheckTsioStatus(status, 0, throwExceptionOnInvalidKey);
  }

  /// <summary>
  /// Decodes an x_value_def by the SimpleFieldDefinition type code. Text, bytes and numbers come
  /// from fixed slots: inline text at 0, a pointer at 82 read as a 32-bit int, a double at 86 and
  /// shorts from 94 to 109.
  /// </summary>
  public unsafe static object GetFieldValue(SimpleFieldDefinition field, x_value_def* value) {
    byte[] bytes;
    // Only type 10 leaves the switch through break. Every other case returns directly.
    switch (field.type) {
    case 0:
      // Text fields keep their characters behind the pointer at 82, and FreeFieldValue must
      // release that memory once this managed copy exists.
      if (field.text != 0) {
        return new string((sbyte*)*(int*)(((sbyte*)value) + 82));
      }
      // Other alpha values are stored inline from offset 0 and must be zero-terminated there.
      return new string((sbyte*)value);
    case 1:
      // Scales the stored double down by 10 to the power of the decimal count. For example, a
      // stored 12345 with 2 decimals returns 123.45 as a double.
      if (field.@decimal != 0) {
        return Math.Pow(10, -field.@decimal) * *(double*)(((sbyte*)value) + 86);
      }
      // Signed values truncate toward zero through int, then narrow. In the default unchecked
      // context, a stored 200 with 1 byte becomes sbyte -56.
      if (field.sgned != 0) {
        switch (field.bytes) {
        case 1:
          return (sbyte)(int)(*(double*)(((sbyte*)value) + 86));
        case 2:
          return (short)(int)(*(double*)(((sbyte*)value) + 86));
        case 3:
        case 4:
          return (int)(*(double*)(((sbyte*)value) + 86));
        default:
          return *(double*)(((sbyte*)value) + 86);
        }
      }
      // Unsigned values are masked to the field width. For example, a stored 300 with 1 byte gives
      // 44 (300 & 255), and 70000 with 2 bytes gives 4464.
      switch (field.bytes) {
      case 1:
        return (byte)(((uint)(*(double*)(((sbyte*)value) + 86))) & 255u);
      case 2:
        return (ushort)(((uint)(*(double*)(((sbyte*)value) + 86))) & 65535u);
      case 3:
      case 4:
        return (uint)(*(double*)(((sbyte*)value) + 86));
      default:
        return *(double*)(((sbyte*)value) + 86);
      }
    // Any nonzero short at 94 is true, and only 0 is false.
    case 2:
      sbyte logical;
      if (*(short*)(((sbyte*)value) + 94) == 0)
        logical = 0;
      else
        logical = (sbyte)1;
      return (object)(logical != 0);
    // Year, month and day are read from the shorts at 100, 96 and 98.
    case 3:
      // An all-zero date is returned as DBNull.Value, not as a DateTime, so callers must allow
      // both.
      if (*(short*)(((sbyte*)value) + 100) == 0 && *(short*)(((sbyte*)value) + 96) == 0 && *(short*)(((sbyte*)value) + 98) == 0)
        return DBNull.Value;
      // Month-year fields get day 1. This writes into the caller's value buffer, so the native day
      // is changed as well.
      if (field.month_year != 0) {
        *(short*)(((sbyte*)value) + 98) = 1;
      }
      try {
        return new DateTime(*(short*)(((sbyte*)value) + 100), *(short*)(((sbyte*)value) + 96), *(short*)(((sbyte*)value) + 98));
      } catch (ArgumentOutOfRangeException) {
        // Only an invalid February day is rolled into March, at day minus 28. For example,
        // 2023-02-30 returns March 2 and 2023-02-29 returns March 1. A February day of 0 reaches
        // the March constructor as -28, which throws out of this handler.
        if (*(short*)(((sbyte*)value) + 96) == 2) {
          return new DateTime(*(short*)(((sbyte*)value) + 100), 3, *(short*)(((sbyte*)value) + 98) - 28);
        }
        // Bad months, bad years and non-February day errors rethrow the original
        // ArgumentOutOfRangeException.
        throw;
      }
    // Hours, minutes, seconds and hundredths come from 102, 104, 106 and 108.
    case 4:
      short hours = *(short*)(((sbyte*)value) + 102);
      // All four parts being zero gives DBNull.Value, so an exact midnight reads as no value.
      if (hours == 0 && *(short*)(((sbyte*)value) + 104) == 0 && *(short*)(((sbyte*)value) + 106) == 0 && *(short*)(((sbyte*)value) + 108) == 0)
        return DBNull.Value;
      // The date is fixed at 1 January 1900, and hundredths become milliseconds. For example, 13,
      // 5, 7 and 42 give 13:05:07.420. An hour of 24, or 100 hundredths, throws.
      return new DateTime(1900, 1, 1, hours, *(short*)(((sbyte*)value) + 104), *(short*)(((sbyte*)value) + 106), *(short*)(((sbyte*)value) + 108) * 10);
    // Type 5 text is read inline, like non-text alpha, with no pointer path.
    case 5:
      return new string((sbyte*)value);
    case 6:
      // Truncates the stored double to uint with no mask.
      return (uint)(*(double*)(((sbyte*)value) + 86));
    case 7:
    case 8:
    case 9:
      // Codes 7 through 9 all narrow through int to short.
      return (short)(int)(*(double*)(((sbyte*)value) + 86));
    case 10:
      // The array size comes from field.bytes. Zero gives an empty array, and a negative size
      // throws before any copy.
      bytes = new byte[field.bytes];
      bytes.Initialize();
      // Copies field.bytes bytes from the pointer stored at 82 into the managed array. The native
      // block must hold at least that many bytes.
      Marshal.Copy(new IntPtr(*(int*)(((sbyte*)value) + 82)), bytes, 0, field.bytes);
      break;
    default:
      return null;
    }
    // Reached only from the type 10 branch, which fills bytes before the break.
    return bytes;
  }

  /// <summary>
  /// Call once per decoded text value, after GetFieldValue has copied the text. The pointer at 82
  /// is freed with FreeHGlobal, so it must come from an HGlobal-compatible allocation.
  /// </summary>
  public unsafe static void FreeFieldValue(SimpleFieldDefinition field, x_value_def* value) {
    // Only alpha fields with the text flag carry an owned pointer here. Other types, including
    // type 10, which also reads slot 82, leave it alone.
    if (field.type == 0 && field.text != 0) {
      // FreeHGlobal does nothing for a zero pointer. The slot keeps the old address afterwards, so
      // decoding this value again would read freed memory.
      Marshal.FreeHGlobal(new IntPtr(*(int*)(((sbyte*)value) + 82)));
    }
  }

  /// <summary>
  /// Unlike the extern overloads above, this reads the ba.sentry state in managed code: a nonzero
  /// byte at offset 4 means true.
  /// </summary>
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  public unsafe static bool IsSentryOk(std.ba.sentry* sentry) {
    return (*(byte*)(((sbyte*)sentry) + 4)) != 0;
  }
}
