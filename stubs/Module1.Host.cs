// STAND-IN for the host's Windows API (kernel32), C runtime (msvcr/msvcm CRT start-up and exit support)
// and ATL's AtlThrow, which COMdbLib's native code calls. On Windows these come from the host; here they are
// small working versions. Memory functions (calloc/free/_recalloc) use COMdbLib's low-memory arena, so the
// pointers they return survive the round trip through an int like all native memory.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

internal unsafe partial class Module1
{
    // ------------------------------------------------------------------ kernel32: errors
    private const uint ERROR_INSUFFICIENT_BUFFER = 122;

    [ThreadStatic]
    private static uint s_LastError;

    internal static uint GetLastError()
    {
        return s_LastError;
    }

    // ------------------------------------------------------------------ kernel32: critical sections
    // A CRITICAL_SECTION keeps a GCHandle of its managed monitor object in LockSemaphore.

    internal static void InitializeCriticalSection(_RTL_CRITICAL_SECTION* lpCriticalSection)
    {
        lpCriticalSection->DebugInfo = 0;
        lpCriticalSection->LockCount = -1;
        lpCriticalSection->RecursionCount = 0;
        lpCriticalSection->OwningThread = 0;
        lpCriticalSection->SpinCount = 0;
        lpCriticalSection->LockSemaphore = (int)GCHandle.ToIntPtr(GCHandle.Alloc(new object()));
    }

    internal static void EnterCriticalSection(_RTL_CRITICAL_SECTION* lpCriticalSection)
    {
        Monitor.Enter(GCHandle.FromIntPtr(new IntPtr(lpCriticalSection->LockSemaphore)).Target);
        Interlocked.Increment(ref lpCriticalSection->LockCount);
        lpCriticalSection->OwningThread = Thread.CurrentThread.ManagedThreadId;
        lpCriticalSection->RecursionCount++;
    }

    internal static void LeaveCriticalSection(_RTL_CRITICAL_SECTION* lpCriticalSection)
    {
        if (--lpCriticalSection->RecursionCount == 0)
        {
            lpCriticalSection->OwningThread = 0;
        }
        Interlocked.Decrement(ref lpCriticalSection->LockCount);
        Monitor.Exit(GCHandle.FromIntPtr(new IntPtr(lpCriticalSection->LockSemaphore)).Target);
    }

    internal static void DeleteCriticalSection(_RTL_CRITICAL_SECTION* lpCriticalSection)
    {
        if (lpCriticalSection->LockSemaphore != 0)
        {
            GCHandle.FromIntPtr(new IntPtr(lpCriticalSection->LockSemaphore)).Free();
        }
        lpCriticalSection->LockSemaphore = 0;
        lpCriticalSection->LockCount = -1;
        lpCriticalSection->RecursionCount = 0;
        lpCriticalSection->OwningThread = 0;
    }

    // ------------------------------------------------------------------ kernel32: interlocked
    internal static int InterlockedIncrement(int* lpAddend)
    {
        return Interlocked.Increment(ref *lpAddend);
    }

    internal static int InterlockedDecrement(int* lpAddend)
    {
        return Interlocked.Decrement(ref *lpAddend);
    }

    // ------------------------------------------------------------------ kernel32: strings
    internal static int lstrlenW(char* lpString)
    {
        if (lpString == null)
        {
            return 0;
        }
        int length = 0;
        while (lpString[length] != '\0')
        {
            length++;
        }
        return length;
    }

    private static Encoding GetCodePageEncoding(uint codePage)
    {
        // CP_ACP, CP_OEMCP, CP_MACCP, CP_THREAD_ACP: the machine's default code page.
        if (codePage <= 3)
        {
            return Encoding.Default;
        }
        // Unlike Windows, which fails WideCharToMultiByte with ERROR_INVALID_PARAMETER for a code
        // page it does not know, this stub falls back to the default encoding.
        try
        {
            return Encoding.GetEncoding((int)codePage);
        }
        catch (ArgumentException)
        {
            return Encoding.Default;
        }
        catch (NotSupportedException)
        {
            return Encoding.Default;
        }
    }

    internal static int WideCharToMultiByte(uint CodePage, uint dwFlags, char* lpWideCharStr, int cchWideChar, sbyte* lpMultiByteStr, int cbMultiByte, void* lpDefaultChar, void* lpUsedDefaultChar)
    {
        if (cchWideChar == -1)
        {
            cchWideChar = lstrlenW(lpWideCharStr) + 1;
        }
        // dwFlags, lpDefaultChar and lpUsedDefaultChar are ignored, so unmappable characters get
        // the encoding's own fallback and lpUsedDefaultChar is never set. Windows writes
        // lpDefaultChar for them and sets that flag.
        Encoding encoding = GetCodePageEncoding(CodePage);
        int required = encoding.GetByteCount(lpWideCharStr, cchWideChar);
        if (cbMultiByte == 0)
        {
            return required;
        }
        if (cbMultiByte < required)
        {
            s_LastError = ERROR_INSUFFICIENT_BUFFER;
            return 0;
        }
        return encoding.GetBytes(lpWideCharStr, cchWideChar, (byte*)lpMultiByteStr, cbMultiByte);
    }

    // ------------------------------------------------------------------ C runtime: strings and memory
    private const int _NLSCMPERROR = int.MaxValue;

    /// <summary>_mbscmp in a single-byte code page: byte-wise compare.</summary>
    internal static int _mbscmp(byte* string1, byte* string2)
    {
        // On null this stub only returns _NLSCMPERROR. The CRT also calls its invalid-parameter
        // handler and sets errno to EINVAL.
        if (string1 == null || string2 == null)
        {
            return _NLSCMPERROR;
        }
        while (*string1 == *string2)
        {
            if (*string1 == 0)
            {
                return 0;
            }
            string1++;
            string2++;
        }
        return *string1 < *string2 ? -1 : 1;
    }

    /// <summary>_mbsicmp in the "C" locale: byte-wise compare ignoring the case of ASCII letters.</summary>
    internal static int _mbsicmp(byte* string1, byte* string2)
    {
        if (string1 == null || string2 == null)
        {
            return _NLSCMPERROR;
        }
        while (true)
        {
            int c1 = *string1;
            int c2 = *string2;
            if (c1 >= 'A' && c1 <= 'Z')
            {
                c1 += 'a' - 'A';
            }
            if (c2 >= 'A' && c2 <= 'Z')
            {
                c2 += 'a' - 'A';
            }
            if (c1 != c2)
            {
                return c1 < c2 ? -1 : 1;
            }
            if (c1 == 0)
            {
                return 0;
            }
            string1++;
            string2++;
        }
    }

    /// <summary>memmove_s: overlapping copy; EINVAL (22) for null pointers, ERANGE (34) if the destination is too small.</summary>
    internal static int memmove_s(void* dest, uint numberOfElements, void* src, uint count)
    {
        if (count == 0)
        {
            return 0;
        }
        // The CRT also calls its invalid-parameter handler and sets errno for both of these
        // errors; this stub only returns the code.
        if (dest == null || src == null)
        {
            return 22;
        }
        if (numberOfElements < count)
        {
            return 34;
        }
        byte* target = (byte*)dest;
        byte* source = (byte*)src;
        if (target < source)
        {
            for (uint index = 0; index < count; index++)
            {
                target[index] = source[index];
            }
        }
        else if (target > source)
        {
            for (uint index = count; index > 0; index--)
            {
                target[index - 1] = source[index - 1];
            }
        }
        return 0;
    }

    internal static void* calloc(uint num, uint size)
    {
        ulong total = (ulong)num * size;
        if (total > uint.MaxValue)
        {
            return null;
        }
        return LowMemoryArena.Allocate((uint)total);
    }

    internal static void* _recalloc(void* memblock, uint num, uint size)
    {
        ulong total = (ulong)num * size;
        if (total > uint.MaxValue)
        {
            return null;
        }
        return LowMemoryArena.Reallocate(memblock, (uint)total);
    }

    internal static void free(void* memblock)
    {
        LowMemoryArena.Free(memblock);
    }

    // ------------------------------------------------------------------ ATL: AtlThrow
    /// <summary>AtlThrow(hr): throws the exception of the HRESULT.</summary>
    internal static void ThrowComError(int hr)
    {
        throw Marshal.GetExceptionForHR(hr) ?? new COMException(null, hr);
    }

    /// <summary>AtlThrow(hr) (second instance).</summary>
    internal static void AtlThrow(int hr)
    {
        ThrowComError(hr);
    }

    // ------------------------------------------------------------------ C runtime start-up state (msvcm)
    internal static uint __native_dllmain_reason = uint.MaxValue;
    internal static uint __native_vcclrit_reason = uint.MaxValue;
    internal static __enative_startup_state __native_startup_state;

    /// <summary>InitializedPerProcess.</summary>
    internal static bool InitializedPerProcess;
    /// <summary>InitializedNative.</summary>
    internal static bool InitializedNative;
    /// <summary>The number of initialized app domains.</summary>
    internal static int AllDomainsCount;
    /// <summary>InitializedNativeFromCCTOR.</summary>
    internal static bool InitializedNativeFromCCTOR;
    internal static int ProgressCount;
    internal static bool ProgressFlag;
    internal static int ProgressIndex;
    internal static CrtImplementationDetails.Progress.State ProgressStateA;
    internal static CrtImplementationDetails.Progress.State ProgressStateB;
    internal static CrtImplementationDetails.Progress.State ProgressStateC;
    internal static CrtImplementationDetails.Progress.State ProgressStateD;

    /// <summary>DefaultDomain::HasPerProcess: this module has no per-process initializers.</summary>
    internal static bool DefaultDomainHasPerProcess()
    {
        return false;
    }

    /// <summary>DefaultDomain::HasNative: this module has no native initializers.</summary>
    internal static bool DefaultDomainHasNative()
    {
        return false;
    }

    /// <summary>DefaultDomain::Initialize, run in this process's (default) domain.</summary>
    internal static void InitializeDefaultDomain()
    {
        if (DefaultDomainHasNative())
        {
            InitializedNative = true;
        }
        if (DefaultDomainHasPerProcess())
        {
            InitializedPerProcess = true;
        }
    }

    /// <summary>LanguageSupport::_Initialize: default-domain initialization if needed, then the unload handler.</summary>
    internal static void InitializeLanguageSupport(CrtImplementationDetails.LanguageSupport* self)
    {
        if (ShouldRunExitCleanup())
        {
            OnModuleInitFailed(self);
        }
        RegisterUnloadEvents(self);
    }

    /// <summary>LanguageSupport::UninitializeDefaultDomain.</summary>
    internal static void UninitializeDefaultDomain()
    {
        OnProcessExit(null);
    }

    // ------------------------------------------------------------------ C runtime: managed atexit lists (msvcm)
    /// <summary>The managed atexit list: begin, end (arrays of function pointers) and its size in 32-bit slots (see _initatexit_m).</summary>
    /// <remarks>Kept as void*: Mono cannot lay out a static field whose type is a pointer to a function pointer.</remarks>
    internal static void* __onexitbegin_m;
    internal static void* __onexitend_m;
    internal static uint __exit_list_size;
    internal static void* __onexitbegin_app_domain;
    internal static void* __onexitend_app_domain;
    internal static uint __exit_list_size_app_domain;

    private static object s_AtExitLock;
    private static int s_AtExitLockReferences;

    /// <summary>AtExitLock::IsInitialized.</summary>
    internal static bool IsAtExitLockInitialized()
    {
        return s_AtExitLock != null;
    }

    /// <summary>AtExitLock::AddRef.</summary>
    internal static void AddRefAtExitLock()
    {
        if (s_AtExitLock == null)
        {
            s_AtExitLock = new object();
            s_AtExitLockReferences = 0;
        }
        s_AtExitLockReferences++;
    }

    /// <summary>__dealloc_global_lock: AtExitLock::RemoveRef.</summary>
    internal static void __dealloc_global_lock()
    {
        if (--s_AtExitLockReferences == 0)
        {
            s_AtExitLock = null;
        }
    }

    /// <summary>EncodePointer: this host does not obfuscate pointers.</summary>
    internal static void* _encode_pointer(void* ptr)
    {
        return ptr;
    }

    /// <summary>Appends a function to an atexit list; the list grows by doubling.</summary>
    private static int AppendExitFunction(ref void* begin, ref void* end, ref uint slots, delegate*<void> function)
    {
        lock (s_AtExitLock)
        {
            long used = (byte*)end - (byte*)begin;
            long capacity = (long)slots * 4;
            if (used + IntPtr.Size > capacity)
            {
                long newCapacity = capacity * 2;
                if (newCapacity < used + IntPtr.Size)
                {
                    newCapacity = used + IntPtr.Size;
                }
                IntPtr list = Marshal.ReAllocHGlobal((IntPtr)begin, (IntPtr)newCapacity);
                begin = (void*)list;
                end = (byte*)list + used;
                slots = (uint)(newCapacity / 4);
            }
            *(IntPtr*)end = (IntPtr)function;
            end = (IntPtr*)end + 1;
        }
        return 0;
    }

    /// <summary>Calls the functions of an atexit list in reverse order, then frees the list.</summary>
    private static void RunExitFunctions(ref void* begin, ref void* end, ref uint slots)
    {
        if (begin == null)
        {
            return;
        }
        while (end > begin)
        {
            end = (IntPtr*)end - 1;
            delegate*<void> function = (delegate*<void>)(*(IntPtr*)end);
            *(IntPtr*)end = IntPtr.Zero;
            if (function != null)
            {
                function();
            }
        }
        Marshal.FreeHGlobal((IntPtr)begin);
        begin = null;
        end = null;
        slots = 0;
    }

    /// <summary>_atexit_m: registers a function to run at process exit.</summary>
    internal static int _atexit_m(delegate*<void> function)
    {
        if (__onexitbegin_m == null)
        {
            _initatexit_m();
        }
        return AppendExitFunction(ref __onexitbegin_m, ref __onexitend_m, ref __exit_list_size, function);
    }

    /// <summary>_atexit_m_appdomain: registers a function to run when the app domain unloads.</summary>
    internal static int _atexit_m_appdomain(delegate*<void> function)
    {
        if (__onexitbegin_app_domain == null)
        {
            _initatexit_app_domain();
        }
        return AppendExitFunction(ref __onexitbegin_app_domain, ref __onexitend_app_domain, ref __exit_list_size_app_domain, function);
    }

    /// <summary>_exit_callback: runs the process atexit list.</summary>
    internal static void _exit_callback()
    {
        RunExitFunctions(ref __onexitbegin_m, ref __onexitend_m, ref __exit_list_size);
    }

    /// <summary>_app_exit_callback: runs the app-domain atexit list.</summary>
    internal static void _app_exit_callback()
    {
        RunExitFunctions(ref __onexitbegin_app_domain, ref __onexitend_app_domain, ref __exit_list_size_app_domain);
    }

    /// <summary>_cexit: the native exit processing without ending the process; the native side here only has its output streams.</summary>
    internal static void _cexit()
    {
        // Unlike the CRT's _cexit, no atexit function runs here.
        Console.Out.Flush();
        Console.Error.Flush();
    }

    // ------------------------------------------------------------------ C runtime: module (un)load support (msvcm)
    private static readonly List<EventHandler> s_ModuleUninitializers = new List<EventHandler>();

    /// <summary>ModuleUninitializer::AddHandler: the handlers run in reverse order at domain unload or process exit.</summary>
    internal static void AddModuleUninitializer(EventHandler handler)
    {
        lock (s_ModuleUninitializers)
        {
            if (s_ModuleUninitializers.Count == 0)
            {
                AppDomain.CurrentDomain.DomainUnload += RunModuleUninitializers;
                AppDomain.CurrentDomain.ProcessExit += RunModuleUninitializers;
            }
            s_ModuleUninitializers.Add(handler);
        }
    }

    private static void RunModuleUninitializers(object source, EventArgs arguments)
    {
        EventHandler[] handlers;
        lock (s_ModuleUninitializers)
        {
            handlers = s_ModuleUninitializers.ToArray();
            s_ModuleUninitializers.Clear();
        }
        for (int index = handlers.Length - 1; index >= 0; index--)
        {
            handlers[index](source, arguments);
        }
    }

    /// <summary>ThrowModuleLoadException.</summary>
    internal static void ThrowModuleLoadException(string errorMessage, Exception innerException)
    {
        throw new CrtImplementationDetails.ModuleLoadException(errorMessage, innerException);
    }

    /// <summary>ThrowNestedModuleLoadException.</summary>
    internal static void ThrowNestedModuleLoadException(Exception innerException, Exception nestedException)
    {
        throw new CrtImplementationDetails.ModuleLoadException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
    }
}

namespace CrtImplementationDetails
{
    /// <summary>The exception of a C++ module that failed to load (msvcm).</summary>
    internal class ModuleLoadException : Exception
    {
        public ModuleLoadException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public ModuleLoadException(string message, Exception innerException, Exception nestedException)
            : base(message, innerException)
        {
            NestedException = nestedException;
        }

        public Exception NestedException { get; }
    }
}
