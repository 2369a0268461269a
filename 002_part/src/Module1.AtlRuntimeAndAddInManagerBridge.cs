/*
 * Provides native-runtime helpers for a bridge between managed code and an add-in manager dialog.
 * The helpers cover bounds-checked copying, checked integer arithmetic, Win32 heap calls, BSTR and
 * VARIANT copies, and ownership transfer for handles and registry keys. Native strings are read by
 * their size at offset 16 and capacity at offset 20, which decide whether the characters sit
 * inline or behind a pointer. Vector-like objects hold first, last and end-of-storage pointers;
 * moves steal those three pointers and null the source, and frees pass the capacity along. The
 * managed AddInManagerDialog is reached from native memory through a GCHandle value stored in a
 * pointer slot, created lazily by kss and reused afterwards.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;
using System.Windows.Forms;
using GalleVan.ChemDraw.ChemDrawDotNET.AddIns;

internal partial class Module1
{
    /// <summary>
    /// Bounds-checked copy that returns 0 on success or an errno-style code, also written through
    /// _errno() before _invalid_parameter_noinfo runs.
    /// </summary>
    internal static unsafe int kmj(
        void* _Destination,
        uint _DestinationSize,
        void* _Source,
        uint _SourceSize
    )
    {
        // A zero-byte copy succeeds before any pointer is checked, so null pointers are accepted
        // when _SourceSize is 0.
        if (_SourceSize == 0)
        {
            return 0;
        }

        if (_Destination == null)
        {
            *_errno() = 22;
            _invalid_parameter_noinfo();
            return 22;
        }

        if (_Source == null)
        {
            *_errno() = 22;
            _invalid_parameter_noinfo();
            return 22;
        }

        // The size check comes after both null checks, so a null pointer reports 22 even when the
        // sizes also mismatch. For example, destination 8 and source 10 returns 34 and copies
        // nothing.
        if (_DestinationSize < _SourceSize)
        {
            *_errno() = 34;
            _invalid_parameter_noinfo();
            return 34;
        }

        // memmove rather than a plain copy, so overlapping source and destination ranges still
        // copy correctly.
        memmove(_Destination, _Source, _SourceSize);
        return 0;
    }

    internal static uint kmk()
    {
        return 3;
    }

    /// <summary>
    /// Finds the resource block holding string id, searching only the given language. Ids are
    /// grouped by sixteen, so id 37 gives 37 &gt;&gt; 4 = 2, plus 1, which is block 3.
    /// </summary>
    internal static unsafe ATL.ATLSTRINGRESOURCEIMAGE* kml(
        HINSTANCE__* hInstance,
        uint id,
        ushort wLanguage
    )
    {
        var hResource = FindResourceExW(hInstance, 6, (ushort)((id >> 4) + 1), wLanguage);
        // A missing block yields null without calling kmn, so callers must treat null as "not
        // found".
        if (hResource == null)
        {
            return null;
        }

        return kmn(hInstance, hResource, id);
    }

    /// <summary>
    /// Same block lookup as the overload above, but without a language, so FindResourceW chooses
    /// the language; its name and type arguments come in the opposite order to FindResourceExW's.
    /// </summary>
    internal static unsafe ATL.ATLSTRINGRESOURCEIMAGE* kml(HINSTANCE__* hInstance, uint id)
    {
        var hResource = FindResourceW(hInstance, (ushort)((id >> 4) + 1), 6);
        if (hResource == null)
        {
            return null;
        }

        return kmn(hInstance, hResource, id);
    }

    /// <summary>
    /// Maps an errno-style result to codes passed to kis. Codes 0 and 80 pass through untouched,
    /// and 12, 22 and 34 are returned after kis runs. Any other value goes through kis and then
    /// returns 0.
    /// </summary>
    internal static int kmo(int nError)
    {
        switch (nError)
        {
            case 0:
            case 80:
            {
                return nError;
            }

            case 12:
            {
                // Code 12 passes two codes in turn, so the second call only happens if the first
                // kis call returns.
                kis(-2147024882);
                kis(-2147024809);
                return nError;
            }

            case 22:
            case 34:
            {
                kis(-2147024809);
                return nError;
            }

            default:
            {
                kis(-2147467259);
                return 0;
            }
        }
    }

    /// <summary>
    /// Runs kmp on the arguments and sends its result through a mapping like kmo's. Each failing
    /// branch ends with the same final kis code, and nothing is returned to the caller.
    /// </summary>
    internal static unsafe void kmq(void* _S1, uint _S1max, void* _S2, uint _N)
    {
        switch (kmp(_S1, _S1max, _S2, _N))
        {
            case 0:
            case 80:
            {
                return;
            }

            case 12:
            {
                kis(-2147024882);
                kis(-2147024809);
                kis(-2147467259);
                return;
            }

            case 22:
            case 34:
            {
                kis(-2147024809);
                kis(-2147467259);
                return;
            }

            default:
            {
                kis(-2147467259);
                return;
            }
        }
    }

    /// <summary>
    /// Allocates from the heap handle stored at offset 4 of the CWin32Heap object, with no flags;
    /// kmt and kmv read that same slot.
    /// </summary>
    internal static unsafe void* kms(ATL.CWin32Heap* c, uint nBytes)
    {
        return HeapAlloc(*(void**)((nint)c + 4), 0, nBytes);
    }

    /// <summary>
    /// Freeing null is a no-op, so HeapFree is never given a null block.
    /// </summary>
    internal static unsafe void kmt(ATL.CWin32Heap* c, void* p)
    {
        if (p == null)
        {
            return;
        }

        HeapFree(*(void**)((nint)c + 4), 0, p);
    }

    /// <summary>
    /// Reports the size of block p as known to that same heap; p must have come from kms on the
    /// same object.
    /// </summary>
    internal static unsafe uint kmv(ATL.CWin32Heap* c, void* p)
    {
        return HeapSize(*(void**)((nint)c + 4), 0, p);
    }

    /// <summary>
    /// Multiplies in 64 bits so overflow can be detected. For example, 70000 * 70000 =
    /// 4,900,000,000 exceeds 4294967295, so the error code is returned and *piResult is left
    /// unchanged.
    /// </summary>
    internal static unsafe int kmz(uint* piResult, uint iLeft, uint iRight)
    {
        var prod = (ulong)iLeft * (ulong)iRight;
        if (prod > 4294967295UL)
        {
            return -2147024362;
        }

        *piResult = (uint)prod;
        return 0;
    }

    /// <summary>
    /// Checked unsigned add; the room left below uint.MaxValue is compared with tRight before
    /// adding. The store goes through an int pointer, but the 32-bit pattern written equals the
    /// unsigned sum.
    /// </summary>
    internal static unsafe int kna(uint* ptResult, uint tLeft, uint tRight)
    {
        if (uint.MaxValue - tLeft < tRight)
        {
            return -2147024362;
        }

        *(int*)ptResult = (int)(tLeft + tRight);
        return 0;
    }

    /// <summary>
    /// For tLeft 2147483000 and tRight 1000, the headroom 647 is less than 1000, so the error code
    /// comes back and *ptResult is not written.
    /// </summary>
    internal static unsafe int knd(int* ptResult, int tLeft, int tRight)
    {
        if (int.MaxValue - tLeft < tRight)
        {
            return -2147024362;
        }

        *ptResult = tLeft + tRight;
        return 0;
    }

    /// <summary>
    /// Rounds n up to a multiple of nAlign, which must be a power of two for the mask to work.
    /// Addition binds tighter than &amp;, so for n 13 and nAlign 8 this is (8 + 13 - 1) &amp; ~7 =
    /// 20 &amp; ~7 = 16.
    /// </summary>
    internal static int kne(int n, uint nAlign)
    {
        return (int)nAlign + n - 1 & ~((int)nAlign - 1);
    }

    /// <summary>
    /// Same overflow-checked multiply as kmz.
    /// </summary>
    internal static unsafe int knf(uint* piResult, uint iLeft, uint iRight)
    {
        var prod = (ulong)iLeft * (ulong)iRight;
        if (prod > 4294967295UL)
        {
            return -2147024362;
        }

        *piResult = (uint)prod;
        return 0;
    }

    /// <summary>
    /// Same checked unsigned add as kna.
    /// </summary>
    internal static unsafe int kng(uint* ptResult, uint tLeft, uint tRight)
    {
        if (uint.MaxValue - tLeft < tRight)
        {
            return -2147024362;
        }

        *(int*)ptResult = (int)(tLeft + tRight);
        return 0;
    }

    internal static unsafe ATL.IAtlStringMgr* knj(ATL.CAtlStringMgr* c)
    {
        return (ATL.IAtlStringMgr*)c;
    }

    /// <summary>
    /// Initialises the shared empty-string record in place. It clears the manager pointer, sets the
    /// field at offset 12 to 2, zeroes offsets 4 and 8 and the two characters at 16 and 18, then
    /// returns the same pointer so it can be chained.
    /// </summary>
    internal static unsafe ATL.CNilStringData* knl(ATL.CNilStringData* c)
    {
        *(ATL.IAtlStringMgr**)c = null;
        *(int*)((nint)c + 12) = 2;
        *(int*)((nint)c + 4) = 0;
        *(int*)((nint)c + 8) = 0;
        *(char*)((nint)c + 16) = (char)0;
        *(char*)((nint)c + 18) = (char)0;
        return c;
    }

    /// <summary>
    /// Attaches a manager to the record by overwriting only its first field; the other fields set
    /// by knl stay as they were.
    /// </summary>
    internal static unsafe void knm(ATL.CNilStringData* c, ATL.IAtlStringMgr* pMgr)
    {
        *(ATL.IAtlStringMgr**)c = pMgr;
    }

    internal static unsafe void kno(ATL.CAtlStringMgr* c)
    {
    }

    internal static void knp()
    {
    }

    /// <summary>
    /// Counts bytes up to the first zero to get the length, then hands pointer and count to hrf. An
    /// empty string passes a count of 0.
    /// </summary>
    internal static unsafe std.dy* gku(std.dy* c, sbyte* _Ptr)
    {
        var end = _Ptr;
        while (*end != 0)
        {
            end++;
        }

        var _Count = (uint)(end - _Ptr);
        return hrf(c, _Ptr, _Count);
    }

    internal static unsafe void knr(std.exception_ptr* c)
    {
        __ExceptionPtrDestroy(c);
    }

    /// <summary>
    /// Copies _Rhs into c through the runtime's exception-pointer copy and returns c, so
    /// assignments can be chained.
    /// </summary>
    internal static unsafe std.exception_ptr* kns(
        std.exception_ptr* c,
        std.exception_ptr* _Rhs
    )
    {
        __ExceptionPtrCopy(c, _Rhs);
        return c;
    }

    /// <summary>
    /// Copy-constructs by zeroing the first field and ignoring A_0, so the new object does not
    /// share the source's first field.
    /// </summary>
    internal static unsafe std._Container_base12* knt(
        std._Container_base12* @this,
        std._Container_base12* A_0
    )
    {
        *(int*)@this = 0;
        return @this;
    }

    /// <summary>
    /// Copy-constructs a BSTR wrapper from a duplicate of src's string. A null source gives a null
    /// copy with no error; a non-null source whose copy comes back null sends a code to kis.
    /// </summary>
    internal static unsafe ATL.CComBSTR* knx(ATL.CComBSTR* c, ATL.CComBSTR* src)
    {
        var bstr = kny(src);
        *(char**)c = bstr;
        if (*(nint*)src != 0 && bstr == null)
        {
            kis(-2147024882);
        }

        return c;
    }

    /// <summary>
    /// Duplicates by byte length instead of searching for a terminator, so embedded zero characters
    /// and odd byte counts survive the copy.
    /// </summary>
    internal static unsafe char* kny(ATL.CComBSTR* c)
    {
        var str = *(char**)c;
        if (str == null)
        {
            return null;
        }

        return SysAllocStringByteLen((sbyte*)str, SysStringByteLen(str));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool knz(ATL.CComBSTR* c)
    {
        return *(char**)c == null;
    }

    /// <summary>
    /// The type field is zeroed first so that VariantCopy, which clears its destination before
    /// copying, never frees whatever bytes were in c before.
    /// </summary>
    internal static unsafe ATL.CComVariant* kpg(ATL.CComVariant* c, ATL.CComVariant* varSrc)
    {
        *(ushort*)c = 0;
        var hr = VariantCopy((tagVARIANT*)c, (tagVARIANT*)varSrc);
        // On failure the variant is left with type field 10 and hr at offset 8, so it records the
        // failing code before kis is called.
        if (hr < 0)
        {
            *(ushort*)c = 10;
            *(int*)((nint)c + 8) = hr;
            kis(hr);
        }

        return c;
    }

    /// <summary>
    /// Unlike kpg and kpi, the failing HRESULT is returned to the caller and c is not changed to
    /// record it.
    /// </summary>
    internal static unsafe int kph(ATL.CComVariant* c, tagVARIANT* pSrc)
    {
        return VariantCopy((tagVARIANT*)c, pSrc);
    }

    /// <summary>
    /// No pre-zeroing here, so c must already hold a valid variant that VariantCopy can clear.
    /// </summary>
    internal static unsafe void kpi(ATL.CComVariant* c, tagVARIANT* pSrc)
    {
        var hr = VariantCopy((tagVARIANT*)c, pSrc);
        if (hr < 0)
        {
            *(ushort*)c = 10;
            *(int*)((nint)c + 8) = hr;
            kis(hr);
        }
    }

    internal static unsafe ATL.CHandle* kpj(ATL.CHandle* @this, ATL.CHandle* h)
    {
        var v = *(nint*)h;
        *(nint*)h = 0;
        *(nint*)@this = v;
        return @this;
    }

    internal static unsafe void kpk(ATL.CHandle* @this, void* h)
    {
        *(void**)@this = h;
    }

    /// <summary>
    /// Detaches the handle: the wrapper is zeroed and the caller becomes responsible for the
    /// returned handle.
    /// </summary>
    internal static unsafe void* kpl(ATL.CHandle* c)
    {
        var h = *(void**)c;
        *(nint*)c = 0;
        return h;
    }

    internal static unsafe ATL.CAtlReleaseManagedClassFactories* kpq(
        ATL.CAtlReleaseManagedClassFactories* c
    )
    {
        return c;
    }

    /// <summary>
    /// Registers kpt with _atexit_m, so kpt runs when the runtime shuts down.
    /// </summary>
    internal static unsafe void kps()
    {
        _atexit_m(&kpt);
    }

    /// <summary>
    /// Move-constructs a registry key. The transaction manager and access mask are read first
    /// because kpv zeroes them, and they are written back last because kpw clears those same fields
    /// in c.
    /// </summary>
    internal static unsafe ATL.CRegKey* kpu(ATL.CRegKey* c, ATL.CRegKey* key)
    {
        var tm = *(ATL.CAtlTransactionManager**)((nint)key + 8);
        var sam = *(uint*)((nint)key + 4);
        var hKey = kpv(key);
        kpw(c, hKey);
        *(uint*)((nint)c + 4) = sam;
        *(ATL.CAtlTransactionManager**)((nint)c + 8) = tm;
        return c;
    }

    /// <summary>
    /// Detaches the key: returns the handle and zeroes the handle, the mask at offset 4 and the
    /// manager at offset 8.
    /// </summary>
    internal static unsafe HKEY__* kpv(ATL.CRegKey* c)
    {
        var hKey = *(HKEY__**)c;
        *(nint*)c = 0;
        *(int*)((nint)c + 4) = 0;
        *(int*)((nint)c + 8) = 0;
        return hKey;
    }

    /// <summary>
    /// Attaches a key handle and resets the mask and manager fields to zero; kpu restores them
    /// afterwards when needed.
    /// </summary>
    internal static unsafe void kpw(ATL.CRegKey* c, HKEY__* hKey)
    {
        *(HKEY__**)c = hKey;
        *(int*)((nint)c + 4) = 0;
        *(int*)((nint)c + 8) = 0;
    }

    internal static unsafe ATL.ATLImplementationDetails.CAtlStringMgrStaticInitializer* kpx(
        ATL.ATLImplementationDetails.CAtlStringMgrStaticInitializer* c
    )
    {
        knq();
        return c;
    }

    internal static unsafe void kpy()
    {
        knq();
    }

    /// <summary>
    /// Releases the buffer pointer to the caller and zeroes the slot, so the holder no longer
    /// refers to it.
    /// </summary>
    internal static unsafe sbyte* kqb(msclr.interop.details.ccr* c)
    {
        var data = *(sbyte**)c;
        *(nint*)c = 0;
        return data;
    }

    internal static unsafe sbyte* kqc(msclr.interop.details.ccr* c)
    {
        return *(sbyte**)c;
    }

    /// <summary>
    /// Passes the first field, read as an int, to mtn.
    /// </summary>
    internal static unsafe void kqd(msclr.interop.details.ccr* c)
    {
        mtn(*(int*)c);
    }

    internal static unsafe msclr.interop.details.ccr* kqe(msclr.interop.details.ccr* c, uint _size)
    {
        *(void**)c = mwn(_size);
        return c;
    }

    /// <summary>
    /// Like the other category-name constructors down to krd, this ignores pszCategoryName and
    /// returns c unchanged.
    /// </summary>
    internal static unsafe ATL.cdh* kqh(ATL.cdh* c, sbyte* pszCategoryName)
    {
        return c;
    }

    internal static unsafe ATL.cdj* kqi(ATL.cdj* c, sbyte* pszCategoryName)
    {
        return c;
    }

    internal static unsafe ATL.cdl* kqj(ATL.cdl* c, sbyte* pszCategoryName)
    {
        return c;
    }

    internal static unsafe ATL.cdn* kqk(ATL.cdn* c, sbyte* pszCategoryName)
    {
        return c;
    }

    internal static unsafe ATL.cdp* kql(ATL.cdp* c, sbyte* pszCategoryName)
    {
        return c;
    }

    internal static unsafe ATL.cdr* kqm(ATL.cdr* c, sbyte* pszCategoryName)
    {
        return c;
    }

    internal static unsafe ATL.cdt* kqn(ATL.cdt* c, sbyte* pszCategoryName)
    {
        return c;
    }

    internal static unsafe ATL.cdv* kqo(ATL.cdv* c, sbyte* pszCategoryName)
    {
        return c;
    }

    internal static unsafe ATL.cdx* kqp(ATL.cdx* c, sbyte* pszCategoryName)
    {
        return c;
    }

    internal static unsafe ATL.cdz* kqq(ATL.cdz* c, sbyte* pszCategoryName)
    {
        return c;
    }

    internal static unsafe ATL.ceb* kqr(ATL.ceb* c, sbyte* pszCategoryName)
    {
        return c;
    }

    internal static unsafe ATL.ced* kqs(ATL.ced* c, sbyte* pszCategoryName)
    {
        return c;
    }

    internal static unsafe ATL.cef* kqt(ATL.cef* c, sbyte* pszCategoryName)
    {
        return c;
    }

    internal static unsafe ATL.ceh* kqu(ATL.ceh* c, sbyte* pszCategoryName)
    {
        return c;
    }

    internal static unsafe ATL.cej* kqv(ATL.cej* c, sbyte* pszCategoryName)
    {
        return c;
    }

    internal static unsafe ATL.cel* kqw(ATL.cel* c, sbyte* pszCategoryName)
    {
        return c;
    }

    internal static unsafe ATL.cen* kqx(ATL.cen* c, sbyte* pszCategoryName)
    {
        return c;
    }

    internal static unsafe ATL.cep* kqy(ATL.cep* c, sbyte* pszCategoryName)
    {
        return c;
    }

    internal static unsafe ATL.cer* kqz(ATL.cer* c, sbyte* pszCategoryName)
    {
        return c;
    }

    internal static unsafe ATL.cet* kra(ATL.cet* c, sbyte* pszCategoryName)
    {
        return c;
    }

    internal static unsafe ATL.cev* krb(ATL.cev* c, sbyte* pszCategoryName)
    {
        return c;
    }

    internal static unsafe ATL.cex* krc(ATL.cex* c, sbyte* pszCategoryName)
    {
        return c;
    }

    internal static unsafe ATL.cez* krd(ATL.cez* c, sbyte* pszCategoryName)
    {
        return c;
    }

    /// <summary>
    /// Converts a native string holding UTF-8 bytes into a managed string. A length of 0 returns
    /// string.Empty without reading the buffer.
    /// </summary>
    internal static unsafe string krf(std.dy* strUTF8)
    {
        var len = *(uint*)((nint)strUTF8 + 16);
        if (len == 0)
        {
            return string.Empty;
        }

        var bytes = new byte[len];
        var ptr = (sbyte*)(nint)strUTF8;
        // A capacity of 16 or more means the bytes are behind the pointer at offset 0; smaller
        // capacities keep them inline there. For example, "abc" with capacity 15 is read in place.
        if (16 <= *(uint*)((nint)strUTF8 + 20))
        {
            ptr = *(sbyte**)(nint)strUTF8;
        }

        Marshal.Copy((IntPtr)ptr, bytes, 0, *(int*)((nint)strUTF8 + 16));
        return Encoding.UTF8.GetString(bytes);
    }

    /// <summary>
    /// Same buffer choice as krf, but returns the raw bytes without decoding; a length of 0 gives
    /// an empty array.
    /// </summary>
    internal static unsafe byte[] krg(std.dy* str)
    {
        var bytes = new byte[*(int*)((nint)str + 16)];
        var ptr = (sbyte*)(nint)str;
        if (16 <= *(uint*)((nint)str + 20))
        {
            ptr = *(sbyte**)(nint)str;
        }

        Marshal.Copy((IntPtr)ptr, bytes, 0, *(int*)((nint)str + 16));
        return bytes;
    }

    internal static unsafe sbyte* krh(std.dy* c)
    {
        var data = (sbyte*)(nint)c;
        if (16 <= *(uint*)((nint)c + 20))
        {
            data = *(sbyte**)(nint)c;
        }

        return data;
    }

    /// <summary>
    /// Returns the managed dialog, creating it on first use. The handle slot sits at offset 4. When
    /// its target is null, a dialog is built around the native pointer from gln and stored through
    /// kvr, then the slot is read again, so later calls reuse the same dialog.
    /// </summary>
    internal static unsafe AddInManagerDialog kss(AddInManagerDialogReference* c)
    {
        var rawRef = (AddInManagerDialogReference*)((nint)c + 4);
        if (kuc((cjf*)rawRef) == null)
        {
            var dialog = new AddInManagerDialog((IntPtr)gln((avw*)c));
            kvr((msclr.cjc*)rawRef, dialog);
        }

        return kuc((cjf*)rawRef);
    }

    internal static unsafe void ksv(boost.cjb* c)
    {
        mou((boost.detail.shared_count*)((nint)c + 4));
    }

    /// <summary>
    /// Gets the presenter by passing the dialog's NativeDialog pointer to mwv.
    /// </summary>
    internal static unsafe AddInManagerDialogPresenter* ksw(
        AddInManagerDialog dotNetDialog
    )
    {
        var dialog = dotNetDialog.NativeDialog;
        return mwv((PresentableDialog*)dialog.ToPointer());
    }

    /// <summary>
    /// Row-toggle handler: it finds the presenter from the sending dialog, selects the row by its
    /// index cast to uint through mxa, and passes the enabled flag to mxb. sender must be an
    /// AddInManagerDialog, or the cast throws.
    /// </summary>
    internal static unsafe void kta(
        object sender,
        int rowIndex,
        [MarshalAs(UnmanagedType.U1)] bool enabled
    )
    {
        var dotNetDialog = ((AddInManagerDialog)sender);
        var dialog = dotNetDialog.NativeDialog;
        var presenter = mwv((PresentableDialog*)dialog.ToPointer());
        mxb(mxa(presenter, (uint)(rowIndex)), enabled);
    }

    /// <summary>
    /// Copies a native title string into the dialog caption. It uses the same inline-or-pointer
    /// rule as krf and reads up to the first zero byte. The dialog comes through the reference
    /// stored at offset 12 and is created if needed.
    /// </summary>
    internal static unsafe void ktj(AddInManagerDialogWrapper* c, std.dy* title)
    {
        var rawTitle = (sbyte*)((nint)title);
        if (16 <= *(uint*)((nint)title + 20))
        {
            rawTitle = *(sbyte**)((nint)title);
        }

        var dotNetTitle = new string(rawTitle);
        var dialogReference = kss(*(AddInManagerDialogReference**)((nint)c + 12));
        ((Form)dialogReference).Text = dotNetTitle;
    }

    internal static unsafe AddInManagerDialog ktl(msclr.cjc* c)
    {
        return kuc((cjf*)c);
    }

    internal static unsafe msclr.cjc* ktm(msclr.cjc* c, AddInManagerDialog _right)
    {
        kvr(c, _right);
        return c;
    }

    /// <summary>
    /// Constructs the holder with a fresh GCHandle, which keeps _ptr reachable until the handle is
    /// freed.
    /// </summary>
    internal static unsafe msclr.cjc* ktn(msclr.cjc* c, AddInManagerDialog _ptr)
    {
        var intPtr = (IntPtr)GCHandle.Alloc(_ptr);
        *(void**)c = intPtr.ToPointer();
        return c;
    }

    /// <summary>
    /// Copy-assigns by giving kym the source's first and last pointers. Self-assignment returns
    /// early, so kym never reads a range it is replacing.
    /// </summary>
    internal static unsafe std.cjd* kto(
        std.cjd* c,
        std.cjd* _Right
    )
    {
        if (c == _Right)
        {
            return c;
        }

        kym(c, *(int**)_Right, *(int**)((nint)_Right + 4), default(std.forward_iterator_tag));
        return c;
    }

    internal static unsafe void ktp(std.cjd* c)
    {
        kun(c);
    }

    /// <summary>
    /// Move-assigns. The self check matters: without it, kun would free the storage and then the
    /// freed pointers would be copied back. The three pointers are then taken and nulled in _Right,
    /// so only one object frees the block.
    /// </summary>
    internal static unsafe std.cjd* nri(
        std.cjd* @this,
        std.cjd* _Right
    )
    {
        if (@this != _Right)
        {
            kun(@this);
            *(int**)@this = *(int**)_Right;
            *(int**)((nint)@this + 4) = *(int**)((nint)_Right + 4);
            *(int**)((nint)@this + 8) = *(int**)((nint)_Right + 8);
            *(int**)_Right = (int*)0;
            *(int**)((nint)_Right + 4) = (int*)0;
            *(int**)((nint)_Right + 8) = (int*)0;
        }

        return @this;
    }

    /// <summary>
    /// Move-constructs: no kun call, because the destination holds nothing yet; the source is left
    /// empty.
    /// </summary>
    internal static unsafe std.cjd* nrj(
        std.cjd* @this,
        std.cjd* _Right
    )
    {
        *(int**)@this = *(int**)_Right;
        *(int**)((nint)@this + 4) = *(int**)((nint)_Right + 4);
        *(int**)((nint)@this + 8) = *(int**)((nint)_Right + 8);
        *(int**)_Right = null;
        *(int**)((nint)_Right + 4) = null;
        *(int**)((nint)_Right + 8) = null;
        return @this;
    }

    /// <summary>
    /// Copy-assigns the same way as kto, through kyr, with the same self-assignment guard.
    /// </summary>
    internal static unsafe std.fa* ktr(
        std.fa* c,
        std.fa* _Right
    )
    {
        if (c == _Right)
        {
            return c;
        }

        kyr(c, *(int**)_Right, *(int**)((nint)_Right + 4), default(std.forward_iterator_tag));
        return c;
    }

    internal static unsafe void kts(std.fa* c)
    {
        kuy(c);
    }

    /// <summary>
    /// Move-assigns by releasing own storage through kuy, then taking _Right's three pointers; the
    /// self check keeps kuy from freeing the block about to be copied.
    /// </summary>
    internal static unsafe std.fa* nrk(std.fa* @this, std.fa* _Right)
    {
        if (@this != _Right)
        {
            kuy(@this);
            *(int**)@this = *(int**)_Right;
            *(int**)((nint)@this + 4) = *(int**)((nint)_Right + 4);
            *(int**)((nint)@this + 8) = *(int**)((nint)_Right + 8);
            *(int**)_Right = (int*)0;
            *(int**)((nint)_Right + 4) = (int*)0;
            *(int**)((nint)_Right + 8) = (int*)0;
        }

        return @this;
    }

    /// <summary>
    /// Move-constructs by stealing the three pointers and leaving _Right empty.
    /// </summary>
    internal static unsafe std.fa* nrl(std.fa* @this, std.fa* _Right)
    {
        *(int**)@this = *(int**)_Right;
        *(int**)((nint)@this + 4) = *(int**)((nint)_Right + 4);
        *(int**)((nint)@this + 8) = *(int**)((nint)_Right + 8);
        *(int**)_Right = null;
        *(int**)((nint)_Right + 4) = null;
        *(int**)((nint)_Right + 8) = null;
        return @this;
    }

    /// <summary>
    /// Iterators compare unequal when their stored positions differ.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ktu(
        std.cje* @this,
        std.cje* _Right
    )
    {
        return *(nint*)@this != *(nint*)_Right;
    }

    internal static unsafe boost.cjb* ktw(std.cje* @this)
    {
        return *(boost.cjb**)@this;
    }

    /// <summary>
    /// Produces an iterator at the last pointer (offset 4), that is the end position; kty below
    /// gives the first pointer at offset 0.
    /// </summary>
    internal static unsafe std.cje* ktx(
        std.ciw* @this,
        std.cje* @return
    )
    {
        *(nint*)@return = *(nint*)((nint)@this + 4);
        return @return;
    }

    internal static unsafe std.cje* kty(
        std.ciw* @this,
        std.cje* @return
    )
    {
        *(nint*)@return = *(nint*)@this;
        return @return;
    }

    /// <summary>
    /// Copy-assigns by giving kyw the source's first and last pointers; self-assignment returns
    /// early.
    /// </summary>
    internal static unsafe std.ciw* ktz(
        std.ciw* @this,
        std.ciw* _Right
    )
    {
        if (@this == _Right)
        {
            return @this;
        }

        kyw(@this, *(char***)_Right, *(char***)((nint)_Right + 4), default(std.forward_iterator_tag));
        return @this;
    }

    internal static unsafe void kua(std.ciw* c)
    {
        kvm(c);
    }

    /// <summary>
    /// Move-assigns like nri, releasing own storage through kvm before taking _Right's pointers.
    /// </summary>
    internal static unsafe std.ciw* nrm(
        std.ciw* @this,
        std.ciw* _Right
    )
    {
        if (@this != _Right)
        {
            kvm(@this);
            *(int**)@this = *(int**)_Right;
            *(int**)((nint)@this + 4) = *(int**)((nint)_Right + 4);
            *(int**)((nint)@this + 8) = *(int**)((nint)_Right + 8);
            *(int**)_Right = (int*)0;
            *(int**)((nint)_Right + 4) = (int*)0;
            *(int**)((nint)_Right + 8) = (int*)0;
        }

        return @this;
    }

    /// <summary>
    /// Move-constructs by stealing the three pointers and nulling them in _Right.
    /// </summary>
    internal static unsafe std.ciw* nrn(
        std.ciw* c,
        std.ciw* _Right
    )
    {
        *(int**)c = *(int**)_Right;
        *(int**)((nint)c + 4) = *(int**)((nint)_Right + 4);
        *(int**)((nint)c + 8) = *(int**)((nint)_Right + 8);
        *(int**)_Right = null;
        *(int**)((nint)_Right + 4) = null;
        *(int**)((nint)_Right + 8) = null;
        return c;
    }

    /// <summary>
    /// Turns the int stored at c back into a GCHandle and returns its target cast to the dialog
    /// type, or null if the target is null.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe AddInManagerDialog kuc(cjf* c)
    {
        var ptr = new IntPtr(*(int*)c);
        var handle = (GCHandle)ptr;
        return (AddInManagerDialog)handle.Target;
    }

    /// <summary>
    /// Frees the GCHandle and zeroes the slot, so the stored value no longer names the freed
    /// handle.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void kud(cjf* c)
    {
        var ptr = new IntPtr(*(int*)c);
        var handle = (GCHandle)ptr;
        handle.Free();
        *(int*)c = 0;
    }

    /// <summary>
    /// Stores a new GCHandle for t in the slot without freeing any handle already held there.
    /// </summary>
    internal static unsafe cjf* kue(cjf* c, AddInManagerDialog t)
    {
        var intPtr = (IntPtr)GCHandle.Alloc(t);
        *(void**)c = intPtr.ToPointer();
        return c;
    }

    /// <summary>
    /// True when the stored handle's target is a dialog.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool kuf(msclr.cjc* c)
    {
        return kuc((cjf*)c) != null;
    }

    internal static unsafe msclr.cjc* kug(msclr.cjc* c, AddInManagerDialog _right)
    {
        kvr(c, _right);
        return c;
    }

    internal static unsafe std.cjh* kuh(std.cjh* c, std.cjh* _Al)
    {
        return c;
    }

    /// <summary>
    /// Returns the address of the field at offset 4, not its value, so callers can update it in
    /// place; kuj does the same for offset 0.
    /// </summary>
    internal static unsafe uint** kui(std.cji* c)
    {
        return (uint**)((nint)c + 4);
    }

    internal static unsafe uint** nro(std.cji* c)
    {
        return (uint**)((nint)c + 4);
    }

    internal static unsafe uint** kuj(std.cji* c)
    {
        return (uint**)c;
    }

    internal static unsafe uint** nrp(std.cji* c)
    {
        return (uint**)c;
    }

    /// <summary>
    /// Returns the same address reinterpreted as the allocator type, whose methods here do nothing
    /// with it.
    /// </summary>
    internal static unsafe std.cjh* kuk(std.cji* c)
    {
        return (std.cjh*)c;
    }

    internal static unsafe std.cjh* nrq(std.cji* c)
    {
        return (std.cjh*)c;
    }

    internal static unsafe void kul(std.cji* c, std.cjh* _Al)
    {
    }

    internal static unsafe void kum(std.cji* c, std.cjh* _Al)
    {
    }

    /// <summary>
    /// Frees the block with its capacity, counted in 4-byte elements, then nulls all three pointers
    /// so a second call does nothing. A vector with a null first pointer is left as it is.
    /// </summary>
    internal static unsafe void kun(std.cjd* c)
    {
        var first = *(int**)c;
        if (first != null)
        {
            // Capacity is end of storage minus first. For example, a block for 8 ints gives 8 even
            // if only 3 are in use.
            var capacity = (uint)(*(int**)((nint)c + 8) - first);
            kkm(first, capacity, 4);
            *(int**)c = null;
            *(int**)((nint)c + 4) = null;
            *(int**)((nint)c + 8) = null;
        }
    }

    /// <summary>
    /// Sets up fresh storage for _Newcapacity ints. A request of 0 leaves all three pointers null
    /// and returns false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool kuo(std.cjd* c, uint _Newcapacity)
    {
        *(int**)c = null;
        *(int**)((nint)c + 4) = null;
        *(int**)((nint)c + 8) = null;
        if (_Newcapacity == 0)
        {
            return false;
        }

        // 1073741823 * 4 = 4294967292 still fits in 32 bits, so any larger request goes to kvx
        // before allocating.
        if (_Newcapacity > 1073741823u)
        {
            kvx();
        }

        // First and last both point at the new block and end of storage is first plus the
        // capacity, so the size is 0 and the capacity is _Newcapacity.
        var data = (int*)kkf(_Newcapacity, 4, true);
        *(int**)c = data;
        *(int**)((nint)c + 4) = data;
        *(int**)((nint)c + 8) = data + _Newcapacity;
        return true;
    }

    /// <summary>
    /// Size is the element count between first and last; 3 stored ints give 3.
    /// </summary>
    internal static unsafe uint kup(std.cjd* c)
    {
        return (uint)(*(int**)((nint)c + 4) - *(int**)c);
    }

    /// <summary>
    /// Move-constructs by taking _Right's three pointers and nulling them; the third parameter only
    /// selects this overload.
    /// </summary>
    internal static unsafe void kuq(std.cjd* c, std.cjd* _Right, std.oi __unnamed001)
    {
        *(int**)c = *(int**)_Right;
        *(int**)((nint)c + 4) = *(int**)((nint)_Right + 4);
        *(int**)((nint)c + 8) = *(int**)((nint)_Right + 8);
        *(int**)_Right = null;
        *(int**)((nint)_Right + 4) = null;
        *(int**)((nint)_Right + 8) = null;
    }
}
