/*
 * Provides pointer-level helpers over fixed 32-bit layouts, module load and unload bookkeeping, a
 * module lock guarding exit-function lists, FNELicense field accessors, a vector of 88-byte
 * FNELicense records, and wrappers around Win32 critical sections. The array helpers step through
 * 8-byte and 4-byte elements by raw address arithmetic and never check bounds. Load and unload
 * state is shared through static fields: etb counts references and is decremented by DomainUnload
 * or Cleanup, esw makes DomainUnload run its body once, and eta, eth and ete are cleared by
 * UninitializeDefaultDomain. Initialize reads a message string held through a GCHandle, so
 * ConstructLanguageSupport must run before any SetMessage or GetMessage call. _atexit_helper
 * stores its list bounds as encoded pointers and grows the list under the module lock that
 * AcquireLock creates on first use.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Diagnostics;
using System.Threading;
using System.Resources;
using Microsoft.Win32;

using b;


internal partial class Module1
{
    /// <summary>
    /// Walks an array of 8-byte elements from _First up to _Last and passes the address 4 bytes
    /// into each element to mou; the allocator and tag are not read. An empty range (_First equal
    /// to _Last) does nothing. The loop stops only on exact equality, so the byte distance between
    /// the two pointers must be a multiple of 8.
    /// </summary>
    internal static unsafe void DestroyRange(boost.fz* _First, boost.fz* _Last, std.qn* _Al, std.rr tag)
	{
		if (_First != _Last)
		{
            do
            {
                // Only the second 4-byte half of each element is passed on; the first half is left
                // alone, the same as in Destroy for a single element.
                mou((boost.detail.shared_count*)((nint)_First + 4));
                _First = (boost.fz*)((nint)_First + 8);
            }
            while (_First != _Last);
		}
	}
	
	/// <summary>
	/// Each Unfancy overload returns its argument unchanged, so callers can treat plain pointers
	/// and wrapped pointers the same way.
	/// </summary>
	internal static unsafe std.ml** Unfancy(std.ml** _Arg) => _Arg;
	
	internal static unsafe std.mr** Unfancy(std.mr** _Arg) => _Arg;
	internal static unsafe std.mu* ConstructAllocator(std.mu* _this) => _this;
    /// <summary>
    /// Returns a new capacity of 1.5 times the current one, or _Newsize if that is larger. Example:
    /// current capacity 10 gives 15; with _Newsize 12 the result is 15, and with _Newsize 20 it is
    /// 20.
    /// </summary>
    internal static unsafe uint CalculateGrowth(std.fy* _this, uint _Newsize)
	{
        
        // The current capacity is the difference between the 32-bit words at offsets 8 and 0 of
        // _this, shifted right by 3 to count 8-byte elements.
        uint _Oldcapacity = (uint)(*(int*)((nint)_this + 8) - *(int*)_this >> 3);

        
        // The limit test is written as old > limit - old/2 so that old + old/2 is never computed
        // and cannot wrap. Example: old = 400000000 gives 536870911 - 200000000 = 336870911, which
        // is less than old, so _Newsize is returned as is.
        if (_Oldcapacity > 536870911 - _Oldcapacity / 2)
        {
            return _Newsize;
        }

        
        uint _Newcapacity = _Oldcapacity + _Oldcapacity / 2;
        uint result;
        if (_Newcapacity < _Newsize)
        {
            result = _Newsize;
        }
        else
        {
            result = _Newcapacity;
        }

        return result;
    }

    internal static unsafe uint* Unfancy(uint* _Src) => _Src;

    /// <summary>
    /// Binary search for the first 4-byte element whose unsigned value is not less than *_Val;
    /// _Pred is never read and the comparison is done inline. An empty or reversed range returns
    /// _First. Example on [1,3,3,7] with value 3: count 4, mid index 2 holds 3, count becomes 2;
    /// mid index 1 holds 3, count becomes 1; mid index 0 holds 1, which is less, so _First moves to
    /// index 1 and count becomes 0, and index 1 is returned.
    /// </summary>
    internal static unsafe uint* LowerBound(uint* _First, uint* _Last, uint* _Val, std.acm* _Pred)
	{
		int _Count = (int)((nint)_Last - (nint)_First >> 2);
		if (0 < _Count)
		{
			// The search value is read once before the loop; the element values are compared as
			// unsigned, the same ordering Less uses.
			uint _Val2 = (uint)*(int*)_Val;
			do
			{
				int _Count2 = _Count / 2;
				uint* _Mid = (uint*)(_Count2 * 4 + (nint)_First);
				if ((uint)*(int*)_Mid < _Val2)
				{
					_First = (uint*)((nint)_Mid + 4);
					// Drops the middle element and everything before it: the new count is count -
					// half - 1.
					_Count = -1 - _Count2 + _Count;
				}
				else
				{
					_Count = _Count2;
				}
			}
			while (0 < _Count);
		}
		return _First;
	}

    /// <summary>
    /// Stores _Src into *_Dest and hands back _Dest, so the call can be used inside an expression.
    /// </summary>
    internal static unsafe uint** SeekWrapped(uint** _Dest, uint* _Src)
	{
		*_Dest = _Src;
		return _Dest;
	}

    /// <summary>
    /// Only calls mya on _this; the tags, _Val1 and second are not read.
    /// </summary>
    internal static unsafe std.rs* ConstructPair(std.rs* _this, std._One_then_variadic_args_t tag, std.mq* _Val1, std._One_then_variadic_args_t* secondTag, std.mo* second)
	{
        mya((std.mm*)_this);

		return _this;
    }

    /// <summary>
    /// Gives the element count between two pointers by dividing the byte distance by 8; Offset does
    /// the reverse, multiplying by 8.
    /// </summary>
    internal static unsafe int Distance(boost.fz* _First, boost.fz* _Last) => (int)((nint)_Last - (nint)_First >> 3);
    internal static unsafe boost.fz* Offset(boost.fz* _First, int _Off) => (boost.fz*)(_Off * 8 + (nint)_First);

    /// <summary>
    /// Copies each 8-byte source element into consecutive destination slots through myb and returns
    /// one past the last slot written; an empty range returns _Dest.
    /// </summary>
    internal static unsafe boost.fz* UninitializedCopy(boost.fz* _First, boost.fz* _Last, boost.fz* _Dest)
	{
		boost.fz* _Next = _Dest;
		// _Next2 and _First advance together. _Next2 supplies the source address passed to myb,
		// and _First is used only for the loop test.
		for (boost.fz* _Next2 = _First; _First != _Last; _Next2 = (boost.fz*)((nint)_Next2 + 8))
		{
			myb(_Next, _Next2);
			_Next = (boost.fz*)((nint)_Next + 8);
            _First = (boost.fz*)((nint)_First + 8);
		}
		return _Next;
	}

    internal static unsafe boost.fz* Unfancy(boost.fz* _Ptr) => _Ptr;

    internal static unsafe boost.fz** SeekWrapped(boost.fz** _Dest, boost.fz* _Src)
	{
		*_Dest = _Src;
		return _Dest;
    }

    /// <summary>
    /// Does to a single element what DestroyRange does to each element: it passes the address 4
    /// bytes in to mou. The allocator is ignored.
    /// </summary>
    internal static unsafe void Destroy(std.qn* allocator, boost.fz* _Ptr)
	{
        mou((boost.detail.shared_count*)((nint)_Ptr + 4));
    }

    internal static unsafe std.yj* ConstructAllocator(std.yj* _this, std.yi* other) => _this;
    /// <summary>
    /// Element count between 4-byte pointers: the byte distance shifted right by 2.
    /// </summary>
    internal static unsafe int Distance(uint* _First, uint* _Last) => (int)((nint)_Last - (nint)_First >> 2);
    /// <summary>
    /// Rewrites only the first 4 bytes of *_Where, moving it by _Off elements of 4 bytes; a
    /// negative _Off moves it backward. This depends on pointers being 32 bits wide.
    /// </summary>
    internal static unsafe void Advance(uint** _Where, int _Off) => *(int*)_Where = *(int*)_Where + (_Off << 2);

    /// <summary>
    /// Unsigned comparison of two 4-byte values; this matches the ordering LowerBound applies
    /// inline.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool Less(std.acm* _this, uint* _Left, uint* _Right) => (uint)*(int*)_Left < (uint)*(int*)_Right;

    internal static unsafe std.rt* ConstructPair(std.rt* _this, std._One_then_variadic_args_t tag, std.mo* _Val1)
	{
        mya((std.mm*)_this);
		return _this;
	}

    /// <summary>
    /// Same result as the two-argument Distance; the tag only selects the overload.
    /// </summary>
    internal static unsafe int Distance(boost.fz* _First, boost.fz* _Last, std.random_access_iterator_tag tag) => (int)((nint)_Last - (nint)_First >> 3);
    /// <summary>
    /// In-place move of an 8-byte-element pointer by _Off elements, again rewriting only its low 32
    /// bits.
    /// </summary>
    internal static unsafe void Advance(boost.fz** _Where, int _Off) => *(int*)_Where = *(int*)_Where + (_Off << 3);

    /// <summary>
    /// Same copy as the three-argument UninitializedCopy, but it advances _First itself as the
    /// source pointer and returns the advanced _Dest.
    /// </summary>
    internal static unsafe boost.fz* UninitializedCopy(boost.fz* _First, boost.fz* _Last, boost.fz* _Dest, std._General_ptr_iterator_tag tag)
    {
        for (; _First != _Last; _First = (boost.fz*)((nint)_First + 8))
        {
            myb(_Dest, _First);
            _Dest = (boost.fz*)((nint)_Dest + 8);
        }
        return _Dest;
	}


    /// <summary>
    /// Forwards to myc with the destination first; the allocator is not used.
    /// </summary>
    internal static unsafe void Construct(std.qn* allocator, boost.fz* _Ptr, boost.fz* source) => myc(_Ptr, source);


    /// <summary>
    /// Move and the Forward overloads return their pointer argument unchanged; only the pointer
    /// type selects the overload.
    /// </summary>
    internal static unsafe std.yl* Move(std.yl* _Arg) => _Arg;


    /// <summary>
    /// These tagged overloads give the same results as the untagged Distance and Advance above for
    /// the same element sizes.
    /// </summary>
    internal static unsafe int Distance(uint* _First, uint* _Last, std.random_access_iterator_tag tag) => (int)((nint)_Last - (nint)_First >> 2);
    internal static unsafe void Advance(uint** _Where, int _Off, std.random_access_iterator_tag tag) => *(int*)_Where = *(int*)_Where + (_Off << 2);
    internal static unsafe void Advance(boost.fz** _Where, int _Off, std.random_access_iterator_tag tag) => *(int*)_Where = *(int*)_Where + (_Off << 3);
    internal static unsafe boost.fz* Forward(boost.fz* _Arg) => _Arg;
    internal static unsafe std.gc* Forward(std.gc* _Arg) => _Arg;
    internal static unsafe std.gg* Forward(std.gg* _Arg) => _Arg;
    internal static unsafe std.yl* Forward(std.yl* _Arg) => _Arg;

    /// <summary>
    /// Exchanges the two cceMonomerTemplate pointers stored at _Left and _Right, using a temporary.
    /// </summary>
    internal static unsafe void Swap(cceMonomerTemplate** _Left, cceMonomerTemplate** _Right)
    {
        cceMonomerTemplate* temp = *_Left;
        *_Left = *_Right;
        *_Right = temp;
    }

    internal static unsafe cceMonomerTemplate** Move(cceMonomerTemplate** _Arg) => _Arg;


    /// <summary>
    /// Returns the largest uint value, 4294967295.
    /// </summary>
    internal static uint MaxUnsigned() => uint.MaxValue;



    /// <summary>
    /// Used by Cleanup when tearing down after a failed load itself throws. The resulting exception
    /// carries both the original failure and the one raised during cleanup; nestedException is null
    /// when the cleanup failure was not an Exception.
    /// </summary>
    internal static void ThrowNestedModuleLoadException(Exception innerException, Exception nestedException)
    {
        throw new ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused "
            + "the C++ module to fail to load.\n", innerException, nestedException);
    }

    /// <summary>
    /// These overloads always throw and never return normally; Initialize uses the two-argument
    /// form to report the current message.
    /// </summary>
    internal static void ThrowModuleLoadException(String errorMessage)
    {
        throw new ModuleLoadException(errorMessage);
    }

    internal static void ThrowModuleLoadException(String errorMessage, Exception innerException)
    {
        throw new ModuleLoadException(errorMessage, innerException);
    }

    /// <summary>
    /// Adds the handler to ModuleUninitializer's list; InitializeUninitializer uses it to register
    /// DomainUnload.
    /// </summary>
    internal static void RegisterModuleUninitializer(EventHandler handler)
    {
        ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
    }

    /// <summary>
    /// Reads a native 16-byte GUID field by field: a 32-bit value at offset 0, 16-bit values at
    /// offsets 4 and 6, and single bytes at offsets 8 to 15. The values are read in host byte order
    /// and passed to Guid's (uint, ushort, ushort, eight bytes) constructor.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe Guid FromGUID(_GUID* guid)
    {
        Guid result = new Guid(
                (uint) *(int*) guid,            // x
                *(ushort*) ((nint)guid + 4),    // s1
                *(ushort*) ((nint) guid + 6),   // s2
                *(byte*) ((nint) guid + 8),     // c0
                *(byte*) ((nint) guid + 9),     // c1
                *(byte*) ((nint) guid + 10),    // c2
                *(byte*) ((nint) guid + 11),    // c3
                *(byte*) ((nint) guid + 12),    // c4
                *(byte*) ((nint) guid + 13),    // c5
                *(byte*) ((nint) guid + 14),    // c6
                *(byte*) ((nint) guid + 15));   // c7

        return result;

    }

    /// <summary>
    /// Returns true only when __scrt_native_dllmain_reason is greater than 1; the values 0 and 1
    /// give false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool __scrt_is_safe_for_managed_code() => __scrt_native_dllmain_reason > 1;

    //----------------------------------------------------------------------------
    // Callback that does no work.
    //
    //----------------------------------------------------------------------------
    [System.Security.SecuritySafeCritical]
    internal static unsafe int DoNothing(void* cookie)
    {
        // KeepAlive on a boxed constant does not affect any object the module holds; the only
        // observable result is the return value 0, with the same void* to int shape as
        // UninitializeDefaultDomain.
        System.GC.KeepAlive(Int32.MaxValue);
        return 0;
    }

    //----------------------------------------------------------------------------
    // Returns whether the module still needs to be initialized.
    //
    //----------------------------------------------------------------------------
    [System.Security.SecuritySafeCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool NeedsInitialization()
    {
        // True when ljj() holds and eta is clear, or when ljk() holds, eth is clear and native
        // startup is still uninitialized. UninitializeDefaultDomain clears eta and eth and can
        // reset the startup state, so this can become true again after teardown.
        return (ljj() && !eta)
            || (ljk() && !eth && __scrt_current_native_startup_state == __scrt_native_startup_state.uninitialized);
    }

    //----------------------------------------------------------------------------
    // Returns whether the module needs to be uninitialized.
    //
    //----------------------------------------------------------------------------
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool NeedsUninitialization()
    {
        // Only reads esy; nothing in this file sets it.
        return esy;
    }

    //----------------------------------------------------------------------------
    // Initializes the default appdomain.
    //
    //----------------------------------------------------------------------------
    [System.Security.SecuritySafeCritical]
    internal static unsafe void InitializeDefaultAppDomain(LanguageSupport* _this)
    {
        // The message is set before ljn runs, so if ljn throws, GetMessage returns this
        // appdomain-specific text when the failure is reported.
        SetMessage((cjz*)_this, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        ljn();
    }

    //----------------------------------------------------------------------------
    // Registers for DLL and AppDomain unloading.
    //----------------------------------------------------------------------------
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void InitializeUninitializer(LanguageSupport* _this)
    {
        SetMessage((cjz*)_this, "The C++ module failed to load during registration for the unload events.\n");
        // Passes DomainUnload to the uninitializer list; its own guard on esw keeps repeated
        // events from running its body twice.
        RegisterModuleUninitializer(new EventHandler(DomainUnload));
    }

    //----------------------------------------------------------------------------
    // Invokes appdomain termination helpers.
    //----------------------------------------------------------------------------
    [System.Security.SecurityCritical]
    internal static void UninitializeAppDomain()
    {
        // Runs _app_exit_callback; both DomainUnload and Cleanup call this before possibly calling
        // ljx.
        _app_exit_callback();
    }

    //----------------------------------------------------------------------------
    // Performs complete termination for the DLL.
    //----------------------------------------------------------------------------
    [System.Security.SecurityCritical]
    internal static unsafe int UninitializeDefaultDomain(void* cookie)
    {
        // Runs _exit_callback first and then resets the flags NeedsInitialization reads. It
        // returns 0 in every case.
        _exit_callback();

        eta = false;

        // _cexit runs and the native startup state returns to uninitialized only while ete is set.
        // ete is then cleared, so a second call does not run _cexit again.
        if (ete)
        {
            _cexit();
            __scrt_current_native_startup_state = __scrt_native_startup_state.uninitialized;
            ete = false;
        }

        eth = false;

        return 0;
    }

    //----------------------------------------------------------------------------
    // Handler for ProcessExit and DomainUnload events.
    //----------------------------------------------------------------------------
    [System.Runtime.ConstrainedExecution.PrePrepareMethod]
    [System.Security.SecurityCritical]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    internal static void DomainUnload(Object sender, EventArgs e)
    {
        // Proceeds only when etc is nonzero and this caller is the first to swap esw from 0 to 1,
        // so concurrent or repeated ProcessExit and DomainUnload events run the body at most once.
        // Example: etb = 1 drops to 0, so lastReader is true and ljx runs after the appdomain exit
        // callbacks.
        if (etc != 0 && Interlocked.Exchange(ref esw, 1) == 0)
        {
            // The decrement result is captured before the callbacks run, so ljx is chosen by the
            // count at that moment, not by any later change.
            bool lastReader = Interlocked.Decrement(ref etb) == 0;

            UninitializeAppDomain();

            if (lastReader)
            {
                ljx();
            }
        }
    }

    //----------------------------------------------------------------------------
    // Cleans up after a failure while loading the library.
    //
    //----------------------------------------------------------------------------
    [System.Diagnostics.DebuggerStepThrough]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    [System.Security.SecurityCritical]
    internal static unsafe void Cleanup(LanguageSupport* _this, Exception innerException)
    {
        // Does the same teardown as DomainUnload but without the esw or etc checks, because it
        // runs only on Initialize's failure path after etb was incremented.
        try
        {
            bool lastReader = Interlocked.Decrement(ref etb) == 0;

            UninitializeAppDomain();

            if (lastReader)
            {
                ljx();
            }
        }
        catch (Exception managedException)
        {
            // Any exception from teardown is replaced by a nested load exception that carries both
            // exceptions, so the ModuleLoadException that Initialize was about to throw is never
            // reached.
            ThrowNestedModuleLoadException(innerException, managedException);
        }
        catch
        {
            // This catch handles thrown objects that are not Exception instances; no object is
            // available for them, so null is passed as the nested exception.
            ThrowNestedModuleLoadException(innerException, null);
        }
    }

    //----------------------------------------------------------------------------
    // Constructs the language support object.
    //----------------------------------------------------------------------------
    [System.Security.SecurityCritical]
    internal static unsafe LanguageSupport* ConstructLanguageSupport(LanguageSupport* _this)
    {
        // Allocates the GCHandle slot that GetMessage, SetMessage and FreeMessage read. It must
        // run before any of them, because they rebuild the handle from this slot.
        InitializeMessage((cjz*)_this);
        return _this;
    }

    //----------------------------------------------------------------------------
    // Destroys the language support object.
    //----------------------------------------------------------------------------
    [System.Security.SecurityCritical]
    internal static unsafe void DestroyLanguageSupport(LanguageSupport* _this)
    {
        // Releases the handle created by ConstructLanguageSupport and zeroes the slot.
        FreeMessage((cjz*)_this);
    }

    //----------------------------------------------------------------------------
    // Initializes the module; throws a load exception on failure.
    //
    //----------------------------------------------------------------------------
    [System.Diagnostics.DebuggerStepThrough]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    [System.Security.SecurityCritical]
    internal static unsafe void Initialize(LanguageSupport* _this)
    {
        // Records whether etb was incremented, so the catch blocks decrement it through Cleanup
        // only when it actually went up.
        bool _unloadingReference = false;

        RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            SetMessage((cjz*)_this, "The C++ module failed to load.\n");
            // The increment and the flag update sit in the finally block of an empty constrained
            // try. This keeps an asynchronous abort from landing between them, so the flag and the
            // count always agree.
            RuntimeHelpers.PrepareConstrainedRegions();
            try { }
            finally
            {
                Interlocked.Increment(ref Module1.etb);
                _unloadingReference = true;
            }

            // lju does the actual initialization work; if it throws, the message reported is the
            // last one stored by SetMessage.
            lju(_this);   // may throw
        }
        catch (Exception managedException)
        {
            if (_unloadingReference)
            {
                // Cleanup runs before the load exception is thrown. If Cleanup throws its own
                // nested exception, that exception propagates instead.
                Cleanup(_this, managedException); // must be called inside the catch block
            }
            // GetMessage returns the text of the last phase that called SetMessage, for example
            // the default-appdomain message, so the exception names the failing step.
            ThrowModuleLoadException(GetMessage((cjz*)_this), managedException);

        }
        catch
        {
            if (_unloadingReference)
            {
                // Same handling for thrown objects that are not Exception instances: cleanup runs
                // with a null inner exception.
                Cleanup(_this, null); // must be called inside the catch block
            }
            ThrowModuleLoadException(GetMessage((cjz*)_this), null);
        }
    }

    //----------------------------------------------------------------------------
    // Gets _message.
    //----------------------------------------------------------------------------
    [System.Security.SecuritySafeCritical]
    internal static unsafe String GetMessage(cjz* _this)
    {
        // The first 4 bytes of _this hold a GCHandle as a 32-bit integer; the IntPtr is rebuilt
        // from them and the handle's target is read. Before any SetMessage, the target is the null
        // from InitializeMessage, so null is returned.
        IntPtr ptr = new IntPtr((void*)(*(int*)_this));

        GCHandle handle = GCHandle.FromIntPtr(ptr);

        return (String)handle.Target;
    }

    //----------------------------------------------------------------------------
    // Sets _message.
    //----------------------------------------------------------------------------
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe cjz* SetMessage(cjz* _this, String t)
    {
        // Replaces only the handle's target, so the handle stays the same and no new handle is
        // allocated. It must not be called after FreeMessage, because the slot is then zero.
        IntPtr ptr = new IntPtr((void*)*(int*)_this);
        GCHandle handle = GCHandle.FromIntPtr(ptr);
        handle.Target = t;
        return _this;
    }

    //----------------------------------------------------------------------------
    // Frees _message.
    //----------------------------------------------------------------------------
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void FreeMessage(cjz* _this)
    {
        // Frees the GCHandle and zeroes the slot. After this, GetMessage and SetMessage must not
        // be called, because a handle rebuilt from zero is not valid.
        IntPtr ptr = new IntPtr((void*)*(int*)_this);
        GCHandle handle = GCHandle.FromIntPtr(ptr);
        handle.Free();
        *(int*)_this = 0;
    }

    //----------------------------------------------------------------------------
    // Initializes _message.
    //----------------------------------------------------------------------------
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal static unsafe cjz* InitializeMessage(cjz* _this)
    {
        // Allocates a normal GCHandle with a null target and stores its value as a 32-bit integer
        // in the first word of _this.
        IntPtr ptr = (IntPtr)GCHandle.Alloc(null);
        *(int*)_this = ptr.ToInt32();
        return _this;
    }

    //----------------------------------------------------------------------------
    // Invokes the destructors for an array of objects constructed with a vector
    // constructor.
    //----------------------------------------------------------------------------
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    [System.Security.SecurityCritical]
    internal static unsafe void __ehvec_dtor(void* ptr, uint size, int count, /* Destructor* */delegate*<void*, void> destructor)
    {
        // Reinterprets count as uint and forwards to the overload that takes an unsigned count;
        // that overload does all the destructor calls.
        __ehvec_dtor(ptr, size, (uint)count, destructor);
    }

    //----------------------------------------------------------------------------
    // Returns the handle of the module lock, or null if none is set.
    //
    //----------------------------------------------------------------------------
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe ValueType GetLockHandle()
    {
        // eto is nonzero only when a handle value is stored; the handle is rebuilt and boxed, and
        // null means no handle. The ValueType return type is what allows null to signal that no
        // handle exists.
        if (eto != null)
        {
            IntPtr ptr = new IntPtr((void*)eto);
            return (ValueType)GCHandle.FromIntPtr(ptr);
        }

        return null;
    }

    //----------------------------------------------------------------------------
    // Clears the lock handle and stores the given lock object.
    //
    //----------------------------------------------------------------------------
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void SetLockObject(Object value)
    {
        // Clears the stored handle value before lkk stores the new object, so GetLockHandle
        // returns null unless lkk sets eto again.
        eto = 0;

        lkk(value);
    }

    //----------------------------------------------------------------------------
    // Returns whether a lock object is set for this module.
    //
    //----------------------------------------------------------------------------
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasLock()
    {
        // A lock exists exactly when lkl() returns a non-null object; TryEnterLock, TryExitLock
        // and AcquireLock all rely on this test.
        return lkl() != null;
    }

    //----------------------------------------------------------------------------
    // Marks a point in code as a critical region for this module.
    //
    //----------------------------------------------------------------------------
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static void EnterCriticalRegion()
    {
        // The first entry creates the lock object and resets the depth counter; each call then
        // increments etp. Example: two nested entries leave etp at 2, and two LeaveCriticalRegion
        // calls bring it back to 0.
        if (!HasLock())
        {
            SetLockObject(new object());

            etp = 0;
        }

        etp = etp + 1;
    }

    //----------------------------------------------------------------------------
    // Marks the end of a critical region for this module.
    //
    //----------------------------------------------------------------------------
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static void LeaveCriticalRegion()
    {
        // Each leave must pair with an earlier enter; the call that brings etp to 0 calls lkm, and
        // a further leave would take etp below zero.
        etp = etp - 1;

        if (etp == 0)
        {
            lkm();
        }
    }

    //----------------------------------------------------------------------------
    // Enters the lock for this module.
    //
    //----------------------------------------------------------------------------
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static void EnterLock()
    {
        // Monitor.Enter throws on a null object, so callers that cannot be sure a lock exists go
        // through TryEnterLock, which checks HasLock first.
        Monitor.Enter(lkl());
    }

    //----------------------------------------------------------------------------
    // Leaves the lock for this module.
    //
    //----------------------------------------------------------------------------
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static void ExitLock()
    {
        Monitor.Exit(lkl());
    }

    //----------------------------------------------------------------------------
    // Enters the lock for this module if a lock object is set.
    //
    //----------------------------------------------------------------------------
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryEnterLock()
    {
        // Returns false without blocking when no lock object is set; otherwise it blocks until the
        // monitor is acquired.
        bool result = false;
        if (HasLock())
        {
            EnterLock();
            result = true;
        }
        return result;
    }

    //----------------------------------------------------------------------------
    // Leaves the lock for this module if a lock object is set.
    //
    //----------------------------------------------------------------------------
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryExitLock()
    {
        // Mirrors TryEnterLock: the monitor is exited only when a lock object currently exists.
        bool result = false;
        if (HasLock())
        {
            ExitLock();
            result = true;
        }
        return result;
    }

    //----------------------------------------------------------------------------
    // Enters the critical region and returns whether a lock object is set.
    //
    //----------------------------------------------------------------------------
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool AcquireLock()
    {
        // Enters the counted region, which creates the lock object if needed, before testing for
        // it. The region is entered even when the result is false, so the depth count rises on
        // every call.
        EnterCriticalRegion();
        return HasLock();
    }

    //----------------------------------------------------------------------------
    // Leaves the critical region for this module.
    //
    //----------------------------------------------------------------------------
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static void ReleaseLock()
    {
        // Undoes one AcquireLock; when the depth reaches zero, LeaveCriticalRegion calls lkm.
        LeaveCriticalRegion();
    }

    //----------------------------------------------------------------------------
    // Appends [func] to the exit list and updates [__pexit_list_size].  Returns
    // 0 if successful, or -1 upon failure.  If the registration is successful, the new
    // exit list is stored in *[__ponexitend_e] and *[__ponexitbegin_e].
    //
    // Note that the list bounds are stored as encoded pointers.
    //----------------------------------------------------------------------------
    [System.Security.SecurityCritical]
    internal static unsafe int _atexit_helper(delegate*<void> func, uint* __pexit_list_size, delegate*<void>** __ponexitend_e, delegate*<void>** __ponexitbegin_e)
    {
        // lockTaken is always true, so the comparison below simply asks whether TryEnterLock
        // succeeded. With no lock object, -1 is returned and the list is not touched.
        bool lockTaken = true;
        delegate*<void> registered = null;

        // Detect the special case of a NULL func
        if (func == null)
        {
            return -1;
        }
        if (TryEnterLock() == lockTaken)
        {
            try
            {
                try
                {
                    // Both bounds are stored encoded; they are decoded for arithmetic here and
                    // encoded again only after a successful append.
                    delegate*<void>* first = (delegate*<void>*)DecodePointer(*__ponexitbegin_e);
                    delegate*<void>* last = (delegate*<void>*)DecodePointer(*__ponexitend_e);
                    // Used size in bytes; shifted right by 2 it is the number of 4-byte entries,
                    // compared with the capacity in *__pexit_list_size.
                    int currentSize = (int)((nint)last - (nint)first);

                    // The list is full when capacity - 1 is less than the used entry count.
                    // Example: capacity 32 with 32 entries used gives 31 < 32, so the list grows.
                    if (*__pexit_list_size - 1 < ((uint)currentSize >> 2))
                    {
                        try
                        {
                            // Requests the current byte size plus up to 2048 more bytes, and grows
                            // the capacity by up to 512 entries to match. Example: capacity 32 is
                            // 128 bytes, the request is 256 bytes and the capacity becomes 64.
                            // Capacity 1000 is 4000 bytes, the request is 6048 bytes and the
                            // capacity becomes 1512.
                            uint newListSize = *__pexit_list_size * 4;
                            uint reallocSize;
                            if (newListSize < 2048)
                            {
                                reallocSize = newListSize;
                            }
                            else
                            {
                                reallocSize = 2048;
                            }
                            IntPtr cb2 = new IntPtr((int)(newListSize + reallocSize));
                            IntPtr ptr2 = new IntPtr(first);
                            IntPtr lPtr = Marshal.ReAllocHGlobal(ptr2, cb2);
                            // The block may move, so last is rebuilt from the new base plus the
                            // old used size before first is replaced.
                            last = (delegate*<void>*)((nint)lPtr.ToPointer() + currentSize);
                            first = (delegate*<void>*)(lPtr.ToPointer());
                            uint tmpList = *__pexit_list_size;
                            uint tmpListSize;
                            if (512 < tmpList)
                            {
                                tmpListSize = 512;
                            }
                            else
                            {
                                tmpListSize = tmpList;
                            }
                            *__pexit_list_size = tmpList + tmpListSize;
                        }
                        catch (OutOfMemoryException)
                        {
                            // Fallback when the larger request fails: ask for just 4 more entries
                            // (16 bytes) and raise the capacity by 4. If this request also fails,
                            // the outer catch swallows the error, registered stays null and -1 is
                            // returned.
                            IntPtr cb = new IntPtr((int)(*__pexit_list_size * 4 + 16));
                            IntPtr ptr = new IntPtr(first);
                            IntPtr tPtr = Marshal.ReAllocHGlobal(ptr, cb);
                            // Rebases last by its old offset from first, computed as new base -
                            // old first + old last, because the reallocation may have moved the
                            // block.
                            last = (delegate*<void>*)((nint)tPtr.ToPointer() - ((nint)first) + ((nint)last));
                            first = (delegate*<void>*)(tPtr.ToPointer());
                            *__pexit_list_size = *__pexit_list_size + 4;
                        }
                    }

                    *last = func;
                    // Entries are 4-byte function pointers, so the end bound moves by 4 bytes per
                    // registration.
                    last = (delegate*<void>*)((nint)last + 4);
                    // registered is set only after func is stored, so a non-null value is the sole
                    // success signal checked after the lock is released.
                    registered = func;

                    *__ponexitbegin_e = (delegate*<void>*)EncodePointer(first);
                    *__ponexitend_e = (delegate*<void>*)EncodePointer(last);
                }
                catch (OutOfMemoryException)
                {
                }
            }
            finally
            {
                // The lock is released on every path, including when an OutOfMemoryException is
                // swallowed. TryExitLock checks HasLock again before exiting.
                TryExitLock();
            }

            // Return success (0) or failure (-1)
            if (registered != null)
            {
                return 0;
            }
        }
        return -1;
    }


    //----------------------------------------------------------------------------
    // Enters the CriticalSection protecting all lists of exit functions
    // and allocates the global module-specific wrapper list.
    //
    //----------------------------------------------------------------------------
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe int _initatexit_m()
    {
        // Allocates a 128-byte block (32 entries of 4 bytes) and stores its encoded address as
        // both begin and end in etm and etq, giving an empty list. etn = 32 is the capacity in
        // entries that _atexit_helper compares against. Returns 1 only when a lock object exists.
        bool success = AcquireLock();
        if (success == true)
        {
            IntPtr ptr = IntPtr.Zero;

            // _onexitbegin_m is converted to an encoded pointer on assignment.
            ptr = Marshal.AllocHGlobal(4 * 32); // 32 entries
            etm = (delegate*<void>*)(EncodePointer(ptr.ToPointer()));
            etq = etm;

            etn = 4 * 8;
        }

        return (success == true ? 1 : 0);
    }

    //----------------------------------------------------------------------------
    // Entered the CriticalSection protecting all lists of exit functions
    // and allocates the global module-specific wrapper list.
    //
    //----------------------------------------------------------------------------
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe int _initatexit_app_domain()
    {
        // Same setup for the appdomain list, but it returns 1 whether or not a lock object exists.
        bool success = AcquireLock();
        if (success == true)
        {
            IntPtr ptr = IntPtr.Zero;

            ptr = Marshal.AllocHGlobal(4 * 32); // 32 entries
            __onexitbegin_app_domain = (delegate*<void>*)(EncodePointer(ptr.ToPointer()));
            __onexitend_app_domain = __onexitbegin_app_domain;

            __exit_list_size_app_domain = 4 * 8;
        }

        return 1;
    }

    //----------------------------------------------------------------------------
    // Returns this module's module handle.
    //
    //----------------------------------------------------------------------------
    [System.Diagnostics.DebuggerStepThrough]
    internal static ModuleHandle GetThisModuleHandle()
    {
        // Uses the module that defines ThisModule; GetMethodPointer resolves metadata tokens
        // against this module.
        return typeof(ThisModule).Module.ModuleHandle;
    }

    //----------------------------------------------------------------------------
    // Returns the function pointer for the method corresponding to metaDataToken.
    //
    //----------------------------------------------------------------------------
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe delegate*<void*> GetMethodPointer(delegate*<void*> methodToken)
    {
        // The pointer argument actually carries a metadata token; it is cast to int, resolved to a
        // method in this module, and replaced by the method's real entry point.
        ModuleHandle module = GetThisModuleHandle();
        RuntimeMethodHandle rmh = module.ResolveMethodHandle((int)methodToken);
        IntPtr pfn = rmh.GetFunctionPointer();
        return (delegate*<void*>)pfn.ToPointer();
    }


    internal static unsafe uint _tcsclen(sbyte* _String)
    {
        // _mbslen counts multibyte characters, so a two-byte character counts as 1, not 2.
        uint _Result = _mbslen((byte*)_String);
        return _Result;

    }

    internal static double DiffTime(long _Time1, long _Time2)
    {
        // Returns _Time1 minus _Time2 in seconds as a double, following _difftime64's (later,
        // earlier) argument order.
        double _Result = _difftime64(_Time1, _Time2);
        return _Result;

    }

    internal static unsafe long MakeTime(tm* _Tm)
    {
        // _mktime64 reads *_Tm as local time and may normalize its fields in place; it returns -1
        // when the time cannot be represented.
        long _Result = _mktime64(_Tm);
        return _Result;

    }

    //----------------------------------------------------------------------------
    // Equivalence operator for FNELicense
    //----------------------------------------------------------------------------
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool LicenseEquals(FNELicense* _this, FNELicense* rhs)
    {
        // Two licenses are equal when both the std.dy at offset 0 and the one at offset 24 compare
        // equal through iol; the second pair is skipped when the first differs. The flags at
        // offsets 48 and 49 and the date at offset 52 are not compared.
        return iol((std.dy*)_this, (std.dy*)rhs) && iol((std.dy*)((nint)_this + 24), (std.dy*)((nint)rhs + 24));
    }

    //----------------------------------------------------------------------------
    // Not equivalence operator for FNELicense
    //----------------------------------------------------------------------------
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool LicenseNotEquals(FNELicense* _this, FNELicense* rhs)
    {
        // Defined as the exact negation of LicenseEquals, so the two always agree.
        return !LicenseEquals(_this, rhs);
    }

    //----------------------------------------------------------------------------
    // Sets the feature name.
    //
    // - params    : fname - Name to set
    // - return    : none
    //----------------------------------------------------------------------------
    internal static unsafe void SetFeatureName(FNELicense* _this, std.dy* fName)
    {
        // The feature name is the std.dy at offset 0 of the record, assigned through gku.
        gku((std.dy*)_this, fName);
    }

    //----------------------------------------------------------------------------
    // Gets the feature name.
    //
    // - return    : Contents of the fname 
    //----------------------------------------------------------------------------
    internal static unsafe std.dy* GetFeatureName(FNELicense* _this)
    {
        // Returns a pointer into the record, not a copy, so writing through it changes the license
        // itself.
        return (std.dy*)_this;
    }

    //----------------------------------------------------------------------------
    // Sets the vendor string.
    //
    // - params    : vendorstr - Vendor string to set
    // - return    : none
    //----------------------------------------------------------------------------
    internal static unsafe void SetVendorString(FNELicense* _this, std.dy* vendorStr)
    {
        // The vendor string is the std.dy at offset 24, after the 24-byte feature name.
        gku((std.dy*)((nint)_this + 24), vendorStr);
    }

    //----------------------------------------------------------------------------
    // Sets the expiration flag.
    //
    // - params    : exp - true if the license is expired
    //----------------------------------------------------------------------------
    internal static unsafe void SetExpired(FNELicense* _this, bool* exp)
    {
        *(byte*)((nint)_this + 48) = *(byte*)exp;
    }

    //----------------------------------------------------------------------------
    // Gets the expiration date.
    //
    // - return    : Expiration date
    //----------------------------------------------------------------------------
    internal static unsafe tm* GetExpirationDate(FNELicense* _this)
    {
        // The date is a tm stored inline at offset 52; the returned pointer is an alias into the
        // record.
        return (tm*)((nint)_this + 52);
    }

    //----------------------------------------------------------------------------
    // Returns the isValid flag.
    //
    // - return    : flag
    //----------------------------------------------------------------------------
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsValid(FNELicense* _this)
    {
        // Any nonzero byte at offset 49 counts as valid.
        return *(byte*)((nint)_this + 49) != 0;
    }

    //----------------------------------------------------------------------------
    // Returns the activation's state flag.
    //
    // - return    : flag
    //----------------------------------------------------------------------------
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool GetActivationFlag(FNEActivation* _this)
    {
        // The activation flag is the byte at offset 4 of FNEActivation; any nonzero value gives
        // true.
        return *(byte*)((nint)_this + 4) != 0;
    }


    //----------------------------------------------------------------------------
    // Standard assignment operator.
    //
    // - params    : other - Object to be copied
    // - return    : Self
    //----------------------------------------------------------------------------
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.eh* Assign(std.eh* _this, std.eh* other)
    {
        // Returns _this without copying anything from other.
        return _this;
    }

    //----------------------------------------------------------------------------
    // Constructs critical section object.
    //
    //
    //----------------------------------------------------------------------------
    internal static unsafe cs.CriticalSection* ConstructCriticalSection(cs.CriticalSection* _this)
    {
        // The critical section spins up to 4000 times before waiting; the return value of the
        // initialization call is not checked.
        InitializeCriticalSectionAndSpinCount((_RTL_CRITICAL_SECTION*)_this, 4000u);
        return _this;
    }

    internal static unsafe void DestroyCriticalSection(cs.CriticalSection* _this) => DeleteCriticalSection((_RTL_CRITICAL_SECTION*)_this);

    internal static unsafe void EnterSection(cs.CriticalSection* _this) => EnterCriticalSection((_RTL_CRITICAL_SECTION*)_this);

    internal static unsafe void LeaveSection(cs.CriticalSection* _this) => LeaveCriticalSection((_RTL_CRITICAL_SECTION*)_this);

    //----------------------------------------------------------------------------
    // Standard assignment operator.
    //
    //
    //----------------------------------------------------------------------------
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe cs.CriticalSection* Assign(cs.CriticalSection* _this, cs.CriticalSection* other) => _this;
    /// <summary>
    /// Stores the section pointer and then enters the section, blocking until it is owned;
    /// DestroyLocker is the matching release.
    /// </summary>
    internal static unsafe cs.CriticalSectionLocker* ConstructLocker(cs.CriticalSectionLocker* _this, cs.CriticalSection* section)
    {
        *(cs.CriticalSection**)_this = section;
        cs.CriticalSection* pCs = *(cs.CriticalSection**)_this;
        EnterCriticalSection((_RTL_CRITICAL_SECTION*)pCs);
        return _this;
    }

    internal static unsafe void DestroyLocker(cs.CriticalSectionLocker* _this)
    {
        // The section is left only when the stored pointer is nonzero, so a locker whose pointer
        // was cleared is destroyed without leaving any section.
        if (*(int*)_this != 0)
        {
            cs.CriticalSection* pCs = *(cs.CriticalSection**)_this;
            LeaveCriticalSection((_RTL_CRITICAL_SECTION*)pCs);
        }
    }

    /// <summary>
    /// Forwards to lyz with the pointer viewed as its base type.
    /// </summary>
    internal static unsafe void DestroyActivationHelper(FNEActivationHelperWin* _this) => lyz((FNEActivationHelperBase*)_this);

    /// <summary>
    /// Both iterator comparisons look only at the stored 32-bit element address.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IteratorNotEquals(std.clw* _this, std.clw* _Right) => ((*(int*)_this == *(int*)_Right) ? 1 : 0) == 0;

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IteratorEquals(std.clw* _this, std.clw* _Right) => (*(int*)_this == *(int*)_Right) != false;

    /// <summary>
    /// Each step moves by 88 bytes, the FNELicense element size that Size, Allocate and MaxSize
    /// also assume.
    /// </summary>
    internal static unsafe std.clw* Increment(std.clw* _this)
    {
        *(int*)_this = *(int*)_this + 88;
        return _this;
    }
    internal static unsafe FNELicense* Dereference(std.clw* _this) => *(FNELicense**)_this;

    /// <summary>
    /// The element count is the byte distance between the words at offsets 4 and 0, divided by 88.
    /// Example: 264 bytes gives 3.
    /// </summary>
    internal static unsafe uint Size(std.clv* _this) => (uint)((*(int*)((nint)_this + 4) - *(int*)_this) / 88);

    /// <summary>
    /// End copies the pointer at offset 4 and Begin copies the one at offset 0 into the caller's
    /// iterator storage.
    /// </summary>
    internal static unsafe std.clx* End(std.clv* _this, std.clx* result)
    {
        FNELicense* last = *(FNELicense**)((nint)_this + 4);
        *(FNELicense**)result = last;
        return result;
    }

    internal static unsafe std.clx* Begin(std.clv* _this, std.clx* result)
    {
        FNELicense* first = *(FNELicense**)_this;
        *(FNELicense**)result = first;
        return result;
    }

    internal static unsafe std.clv* Assign(std.clv* _this, std.clv* _Right)
    {
        // Self-assignment is skipped; otherwise lpy receives _Right's first and end pointers as a
        // forward range.
        if (_this != _Right)
        {
            FNELicense* last = *(FNELicense**)((nint)_Right + 4);
            FNELicense* first = *(FNELicense**)_Right;
            lpy(_this, first, last, default(std.forward_iterator_tag));
        }
        return _this;
    }
    internal static unsafe void PushBack(std.clv* _this, FNELicense* _Val) => lnu(_this, _Val);
    internal static unsafe void DestroyVector(std.clv* _this) => loh(_this);

    /// <summary>
    /// Zeroing all three words gives an empty vector: Size returns 0 and HasUnusedCapacity returns
    /// false.
    /// </summary>
    internal static unsafe std.clv* ConstructVector(std.clv* _this)
    {
        *(int*)_this = 0;
        *(int*)((nint)_this + 4) = 0;
        *(int*)((nint)_this + 8) = 0;
        return _this;
    }

    /// <summary>
    /// Performs no check; any two iterators are accepted.
    /// </summary>
    internal static unsafe void CheckCompatible(std.clw* _this, std.clw* other)
    {
    }

    internal static unsafe std.clx* ConstructConstIterator(std.clx* _this, FNELicense* _Parg, std._Container_base0* _Pvector)
    {
        *(FNELicense**)_this = _Parg;
        return _this;
    }

    /// <summary>
    /// These accessors expose fixed positions in the three-word layout: the first pointer at offset
    /// 0 and the end pointer at offset 4.
    /// </summary>
    internal static unsafe FNELicense** GetLast(std.cly* _this) => (FNELicense**)((nint)_this + 4);

    internal static unsafe FNELicense** GetLastConst(std.cly* _this) => (FNELicense**)((nint)_this + 4);

    internal static unsafe FNELicense** GetFirst(std.cly* _this) => (FNELicense**)_this;

    internal static unsafe FNELicense** GetFirstConst(std.cly* _this) => (FNELicense**)_this;

    /// <summary>
    /// The value and the allocator are both at offset 0 of _this, so these views return the same
    /// address.
    /// </summary>
    internal static unsafe std.clz* GetValue(std.cly* _this) => (std.clz*)_this;

    internal static unsafe std.cma* GetAllocator(std.cly* _this) => (std.cma*)_this;

    internal static unsafe std.cma* GetAllocatorConst(std.cly* _this) => (std.cma*)_this;

    internal static unsafe void AllocProxy(std.cly* _this, std.cma* _Al)
    {
    }
    internal static unsafe void FreeProxy(std.cly* _this, std.cma* _Al)
    {
    }

    /// <summary>
    /// Same all-zero empty state that ConstructVector produces.
    /// </summary>
    internal static unsafe std.cly* ConstructVectorData(std.cly* _this)
    {
        *(int*)_this = 0;
        *(int*)((nint)_this + 4) = 0;
        *(int*)((nint)_this + 8) = 0;
        return _this;
    }

    /// <summary>
    /// True when the word at offset 8 differs from the end pointer at offset 4, meaning more
    /// elements can be appended without reallocating.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasUnusedCapacity(std.clv* _this) => ((*(int*)((nint)_this + 8) == *(int*)((nint)_this + 4)) == false);

    /// <summary>
    /// Moves all three words into _this and then zeroes _Right, leaving it in the same empty state
    /// ConstructVector produces.
    /// </summary>
    internal static unsafe void TakeContents(std.clv* _this, std.clv* _Right, std.oi tag)
    {
        *(int*)_this = *(int*)_Right;
        *(int*)((nint)_this + 4) = *(int*)((nint)_Right + 4);
        *(int*)((nint)_this + 8) = *(int*)((nint)_Right + 8);
        *(int*)_Right = 0;
        *(int*)((nint)_Right + 4) = 0;
        *(int*)((nint)_Right + 8) = 0;
    }
    /// <summary>
    /// Requests _Count elements of 88 bytes each from kkf; the final true argument is passed
    /// through unchanged.
    /// </summary>
    internal static unsafe FNELicense* Allocate(std.cma* _this, uint _Count) => (FNELicense*)kkf(_Count, 88u, true);

    /// <summary>
    /// Forwards the pointer, count and 88-byte element size to kkm; the allocator argument is
    /// ignored.
    /// </summary>
    internal static unsafe void Deallocate(std.cma* allocator, FNELicense* _Ptr, uint _Count) => kkm(_Ptr, _Count, 88u);

    internal static unsafe std.clz* GetValue(std.cmb* pair) => (std.clz*)pair;

    internal static unsafe std.cma* GetAllocator(std.cmb* _this) => (std.cma*)_this;

    internal static unsafe std.cma* GetAllocatorConst(std.cmb* _this) => (std.cma*)_this;

    internal static unsafe std.clw* ConstructIterator(std.clw* _this, FNELicense* _Parg, std._Container_base0* _Pvector)
    {
        *(FNELicense**)_this = _Parg;
        return _this;
    }
    /// <summary>
    /// 48806446 is the largest count whose size in 88-byte elements fits in 32 bits: 4294967295 /
    /// 88 is 48806446.5, and 48806446 * 88 = 4294967248.
    /// </summary>
    internal static unsafe uint MaxSize(std.cma* allocator) => 48806446;
}
