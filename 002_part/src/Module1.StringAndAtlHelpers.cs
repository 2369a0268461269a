/*
 * Low-level helpers that work on raw native memory layouts by fixed byte offsets: small-buffer
 * strings, reference-counted string headers, a simple array, a conversion buffer with inline
 * storage, and sized allocation. A small-buffer string keeps its characters inline at offset 0
 * until the capacity at +20 reaches 16 narrow or 8 wide characters; from then on, offset 0 holds a
 * heap pointer. The length is kept at +16. AllocateBytes and DeallocateBytes form a pair that must
 * see the same element count and size, because both use the byte total to choose between plain and
 * 32-byte-aligned storage. Several error paths turn Win32 errors into HRESULT-style values. Three
 * methods forward Elements requests to ElementsInterfaceEventHandler.Instance.
 */
using System;
using System.Management;
using ChemDrawControlConst11;
using ChemDrawControl;
using GalleVan.ChemDraw.ChemDrawDotNET;
using System.Windows.Forms;
using Microsoft.VisualC.StlClr;
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
    internal static void ConstructAtomPointer(std.bmo* allocator, CDAtom** _Ptr, CDAtom** source)
    {
        *_Ptr = *source;
    }

    internal static std.bxe* GetPairAllocator(std.bxv* pair) => (std.bxe*) pair;

    internal static std.bxu* ForwardNodeAllocator(std.bxu* _Arg) => _Arg;

    /// <summary>
    /// Each node takes 32 bytes, so a request for 128 or more nodes (4096 bytes) goes through the
    /// aligned path of AllocateBytes. Freeing them later must use the same count.
    /// </summary>
    internal static std.bxp* AllocateNodes(std.bxu* allocator, uint _Count) => (std.bxp*) AllocateBytes(_Count, 32u, true);

    /// <summary>
    /// Only pair is used. The tag, value, rest-tag and allocator arguments are ignored, and the
    /// object is handed to mvx before being returned.
    /// </summary>
    internal static std.bxv* ConstructNodePair(std.bxv* pair, std._One_then_variadic_args_t tag, std.bxe* _Val1, std._One_then_variadic_args_t* restTag, std.bxu* allocator)
    {
        mvx((std.bxt*) pair);
        return pair;
    }

    internal static void ConstructNodePointer(std.bxu* allocator, std.bxp** _Ptr, std.bxp** source)
    {
        *_Ptr = *source;
    }

    internal static std.bxw* ConstructNodeHolder(std.bxw* holder, std._One_then_variadic_args_t tag, std.bxu* _Val1)
    {
        mvx((std.bxt*) holder);
        return holder;
    }

    internal static std.bxp** ForwardNodePointer(std.bxp** _Arg) => _Arg;

    internal static std.bye* ForwardNodeValue(std.bye* _Arg) => _Arg;

    /// <summary>
    /// Returns 0 when mwf reports nonzero. Otherwise it builds an HRESULT from GetLastError with
    /// the same mapping as HRESULT_FROM_WIN32.
    /// </summary>
    internal static int InitCriticalSection(ATL.CComCriticalSection* cs)
    {
        uint dwError;
        int returnValue = 0;

        if (mwf((_RTL_CRITICAL_SECTION*) cs, 0, 0) == 0)
        {
            dwError = GetLastError();
            uint resultInt;
            // Errors that are already zero or negative as signed values pass through unchanged.
            // Positive Win32 codes keep their low 16 bits and are ORed with 0x80070000
            // (2147942400); for example, 5 becomes 0x80070005.
            if ((int) dwError <= 0)
                resultInt = dwError;
            else
                resultInt = (dwError & 0xFFFF) | 2147942400;
            returnValue = (int) resultInt;
        }

        return returnValue;
    }

    internal static void delete(void* pointer, void* place) { }

    /// <summary>
    /// Compares _Count bytes as unsigned values and returns -1, 0 or 1 at the first difference. A
    /// zero count returns 0 without reading memory. For example, "abc" against "abd" with count 3
    /// returns -1 at the third byte.
    /// </summary>
    internal static int CompareBytes(sbyte* _First1, sbyte* _First2, uint _Count)
    {
        int _Ans = 0;
        uint _Remaining = _Count;
        sbyte* _Current = _First2;
        if (_Count != 0)
        {
            // Only the second pointer is advanced, and the matching byte of the first buffer is
            // reached through this fixed distance. Both buffers therefore stay in step.
            nint _Offset = (nint) _First1 - (nint) _First2;
            byte c0 = *(byte*) _First1;
            byte c1 = *(byte*) _First2;
            while (true)
            {
                if (c0 < c1)
                {
                    _Ans = -1;
                    break;
                }

                if (c0 > c1)
                {
                    _Ans = 1;
                    break;
                }

                // Stops after the last byte has been compared, so no byte past _Count is read.
                if (_Remaining == 1)
                    break;

                _Remaining = _Remaining - 1;
                _Current = _Current + 1;
                c0 = *(byte*) ((nint) _Current + _Offset);
                c1 = *(byte*) _Current;
            }
        }

        return _Ans;
    }

    /// <summary>
    /// Resolves each side's character pointer, either inline or heap, using the capacity at +20
    /// with a threshold of 16. It then passes both pointers with their lengths from +16 to ket.
    /// </summary>
    internal static int CompareStrings(std.dy* _Left, std.dy* _Right)
    {
        sbyte* _Questionable = (sbyte*) _Right;
        int isSSO;
        if (16u > (uint) (*(int*) ((nint) _Right + 20)))
            isSSO = 0;
        else
            isSSO = 1;
        if ((byte) isSSO != 0)
            _Questionable = *(sbyte**) _Right;

        sbyte* thisQuestionable = (sbyte*) _Left;
        int thisIsSSO;
        if (16u > (uint) (*(int*) ((nint) _Left + 20)))
            thisIsSSO = 0;
        else
            thisIsSSO = 1;
        if ((byte) thisIsSSO != 0)
            thisQuestionable = *(sbyte**) _Left;

        return ket
        (
            thisQuestionable,
            (uint) (*(int*) ((nint) _Left + 16)),
            _Questionable,
            (uint) (*(int*) ((nint) _Right + 16))
        );
    }

    /// <summary>
    /// A null owner leaves the iterator untouched. Otherwise the first int of the owner is copied
    /// into the first int of the iterator.
    /// </summary>
    internal static void AdoptContainer(std._Iterator_base12* _Iter_base, std._Container_base12* _Owner)
    {
        if (_Owner != null)
            *(int*) _Iter_base = *(int*) _Owner;
    }

    internal static void SwapContainerProxy(std._Container_base0* _Cont_base, std._Container_base0* other) { }

    internal static void OrphanIterator(std._Iterator_base12* _Iter_base) { }

    internal static std.kz* ForwardCharAllocator(std.kz* _Arg) => _Arg;

    /// <summary>
    /// The characters start 16 bytes after the header; GetCStringData steps back by the same
    /// amount.
    /// </summary>
    internal static void* GetStringDataBuffer(ATL.CStringData* data) => (sbyte*) data + 16;

    internal static double abs(double _Xx) => Math.Abs(_Xx);

    internal static void AdoptIteratorProxy(std._Iterator_base0* iterator, void* container) { }

    /// <summary>
    /// An offset equal to the length at +16 is accepted. Only an offset strictly greater than the
    /// length calls kfq.
    /// </summary>
    internal static void CheckStringOffset(std.lz* text, uint _Off)
    {
        if ((uint) (*(int*) ((nint) text + 16)) < _Off)
            kfq();
    }

    /// <summary>
    /// Wide strings switch to heap storage at a capacity of 8 characters, because 8 two-byte
    /// characters fill the same 16 inline bytes that the narrow form uses.
    /// </summary>
    internal static char* GetWideStringPointer(std.ly* text)
    {
        char* q = (char*) text;

        int isSSO;
        if (8 > (uint) (*(int*) ((nint) text + 20)))
            isSSO = 0;
        else
            isSSO = 1;
        if ((byte) isSSO != 0)
            q = *(char**) text;

        return q;
    }

    /// <summary>
    /// True when the int at +12 of the header is negative. IsStringDataShared reads the same field
    /// but tests for values above 1.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsStringDataLocked(ATL.CStringData* data) => (byte) (*(int*) ((nint) data + 12) < 0 ? 1 : 0) != 0;

    /// <summary>
    /// The count is in characters. Shifting it left by one turns it into bytes for memmove, so
    /// overlapping ranges are moved correctly.
    /// </summary>
    internal static char* wmemmove(char* _S1, char* _S2, uint _N)
    {
        return (char*) memmove(_S1, _S2, _N << 1);
    }

    internal static char* MoveWideChars(char* _Dest, char* _Src, uint _Count)
    {
        return (char*) memmove(_Dest, _Src, _Count << 1);
    }

    internal static void RaiseAtlException(uint dwExceptionCode, uint dwExceptionFlags)
    {
        RaiseException(dwExceptionCode, dwExceptionFlags, 0, null);
    }

    /// <summary>
    /// The length is stored first and then a zero is written at index _Newsize of the active
    /// buffer. _Newsize must not exceed the capacity at +20, or the terminator lands outside the
    /// buffer.
    /// </summary>
    internal static void SetStringSize(std.dy* text, uint _Newsize)
    {
        *(int*) ((nint) text + 16) = (int) _Newsize;
        sbyte* q = (sbyte*) text;
        int isSSO;
        if (16u > (uint) (*(int*) ((nint) text + 20)))
            isSSO = 0;
        else
            isSSO = 1;
        if ((byte) isSSO != 0)
            q = *(sbyte**) text;

        q[(int) _Newsize] = 0;
    }

    internal static std.vu* ForwardWideAllocator(std.vu* _Arg) => _Arg;

    internal static char* GetConstWideStringPointer(std.ly* text)
    {
        char* q = (char*) text;

        int isSSO;
        if (8 > (uint) (*(int*) ((nint) text + 20)))
            isSSO = 0;
        else
            isSSO = 1;
        if ((byte) isSSO != 0)
            q = *(char**) text;

        return q;
    }

    internal static uint GetWideAllocatorMaxSize(std.vu* allocator) => 0x7fffffff;

    internal static std.vu* GetWideAllocator(std.ls* text) => (std.vu*) text;

    internal static std.vu* GetWideAllocator(std.lk* text) => (std.vu*) text;

    internal static uint GetWideStringMaxSize(std.hb* text) => 0x7ffffffe;

    internal static std.ly* GetWideStringValue(std.ls* text) => (std.ly*) text;

    internal static std.ly* GetWideStringValue(std.lk* text) => (std.ly*) text;

    /// <summary>
    /// Two bytes per character, so the aligned path starts at 2048 characters. DeallocateWideChars
    /// must be given the same count.
    /// </summary>
    internal static char* AllocateWideChars(std.vu* allocator, uint _Count) => (char*) AllocateBytes(_Count, 2u, true);

    internal static char* UnfancyWideChar(char* _Ptr) => _Ptr;

    internal static char** ForwardWideCharPointer(char** _Arg) => _Arg;

    internal static void ConstructWideCharPointer(std.vu* allocator, char** _Ptr, char** source)
    {
        *_Ptr = *source;
    }

    internal static std.dy* AppendChar(std.dy* text, sbyte _Ch)
    {
        kgu(text, _Ch);
        return text;
    }

    internal static std.dy* ForwardString(std.dy* _Val) => _Val;

    internal static void SwapAllocators(std.kz* _Left, std.kz* _Right, std.oi tag) { }

    internal static void SwapAllocators(std.kz* _Left, std.kz* _Right) { }

    internal static void ConstructCharAllocator(std.ll* text, std.kz* _Al) { }

    internal static std.vu* GetWideAllocatorReference(std.vu* allocator) => allocator;

    internal static std.ly._Bxty* ForwardWideBuffer(std.ly._Bxty* buffer) => buffer;

    /// <summary>
    /// Puts the object back into the empty inline state: length 0, capacity 7 wide characters, and
    /// a zero character at offset 0. Any heap buffer is not freed here; TidyWideString does that
    /// first.
    /// </summary>
    internal static void ResetWideString(std.hb* text)
    {
        *(int*) ((nint) text + 16) = 0;
        *(int*) ((nint) text + 20) = 7;
        *(short*) text = 0;
    }

    internal static void DestroyWideBuffer(std.ly._Bxty* buffer) { }

    internal static void DestroyWideAllocator(std.lk* text) { }

    internal static std.ly* GetConstWideStringValue(std.ls* text) => (std.ly*) text;

    internal static std.ly* GetConstWideStringValue(std.lk* text) => (std.ly*) text;

    /// <summary>
    /// True once the capacity at +20 is at least 8, meaning offset 0 holds a heap pointer rather
    /// than inline characters.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsWideStringLarge(std.ly* text)
    {
        int isSSO;
        if (8 > (uint) (*(int*) ((nint) text + 20)))
            isSSO = 0;
        else
            isSSO = 1;

        return isSSO != 0;
    }

    internal static std.vu* GetConstWideAllocator(std.ls* text) => (std.vu*) text;

    internal static std.vu* GetConstWideAllocator(std.lk* text) => (std.vu*) text;

    internal static void DestroyWideCharPointer(std.vu* allocator, char** _Ptr) { }

    internal static char** MoveWideCharPointer(char** _Val) => _Val;

    /// <summary>
    /// Forwards with element size 2. The count must match the one used for allocation so
    /// DeallocateBytes makes the same aligned-or-plain choice.
    /// </summary>
    internal static void DeallocateWideChars(std.vu* allocator, char* _Ptr, uint _Count)
    {
        DeallocateBytes(_Ptr, _Count, 2u);
    }

    internal static void AssignWideChar(char* _Left, char* _Right)
    {
        *(ushort*) _Left = *(ushort*) _Right;
    }

    /// <summary>
    /// Frees the heap buffer only in the large state. It passes capacity plus one characters, which
    /// covers the terminator slot; for example, capacity 15 frees 16 characters, or 32 bytes. It
    /// then resets to the empty inline state.
    /// </summary>
    internal static void TidyWideString(std.hb* text)
    {
        uint cap = (uint) *(int*) ((nint) text + 20);
        int isSSO;
        if (8u > cap)
            isSSO = 0;
        else
            isSSO = 1;
        if ((byte) isSSO != 0)
            DeallocateBytes(*(void**) text, cap + 1u, 2u);

        *(int*) ((nint) text + 16) = 0;
        *(int*) ((nint) text + 20) = 7;
        *(short*) text = 0;
    }

    internal static void DestroyCriticalSection(ATL.CComCriticalSection* cs) { }

    /// <summary>
    /// Always returns 0, whatever DeleteCriticalSection does.
    /// </summary>
    internal static int TermCriticalSection(ATL.CComCriticalSection* cs)
    {
        DeleteCriticalSection((_RTL_CRITICAL_SECTION*) cs);
        return 0;
    }

    /// <summary>
    /// The layout is a data pointer at offset 0, an element count at +4 and a third int at +8. All
    /// three start at zero, so the array begins empty with no storage.
    /// </summary>
    internal static ATL.auv* InitSimpleArray(ATL.auv* pThis)
    {
        *(int*) pThis = 0;
        *(int*) ((nint) pThis + 4) = 0;
        *(int*) ((nint) pThis + 8) = 0;
        return pThis;
    }

    /// <summary>
    /// Both a null pointer and a structure whose first int is not 44 are rejected with 0x80070057,
    /// before any field is written.
    /// </summary>
    internal static int InitWinModule(ATL._ATL_WIN_MODULE70* pWinModule)
    {
        if (pWinModule == null)
            return unchecked((int) 0x80070057);

        if (*(int*) pWinModule != 44)
            return unchecked((int) 0x80070057);

        *(int*) ((nint) pWinModule + 28) = 0;
        // The int at +28 is cleared first. The critical section embedded at +4 is then
        // initialized, and its result becomes the return value.
        return InitCriticalSection((ATL.CComCriticalSection*) ((nint) pWinModule + 4));
    }

    internal static void DestroySimpleArray(ATL.auv* pw)
    {
        RemoveAllSimpleArrayItems(pw);
    }

    internal static int GetSimpleArraySize(ATL.auv* pThis)
    {
        return *(int*) ((nint) pThis + 4);
    }

    /// <summary>
    /// Elements are two bytes wide. Valid indexes run from 0 to one less than the count at +4.
    /// </summary>
    internal static ushort* GetSimpleArrayItem(ATL.auv* pThis, int nIndex)
    {
        if (nIndex >= 0 && nIndex < *(int*) ((nint) pThis + 4))
            return (ushort*) (*(sbyte**) pThis + nIndex * 2);

        // Out-of-range indexes raise a structured exception instead of returning a pointer. The
        // null return is only reached if that exception is continued.
        RaiseAtlException(0xc000008c, 1);
        return null;
    }

    /// <summary>
    /// Frees the storage only when a pointer is present, then always zeroes both counters. Calling
    /// it twice or on an empty array is harmless.
    /// </summary>
    internal static void RemoveAllSimpleArrayItems(ATL.auv* pThis)
    {
        void* ptr = *(void**) pThis;
        if (ptr != null)
        {
            free(ptr);
            *(void**) pThis = null;
        }
        *(int*) ((nint) pThis + 4) = 0;
        *(int*) ((nint) pThis + 8) = 0;
    }

    internal static HINSTANCE__* GetModuleInstance(ATL.CAtlBaseModule* pThis)
    {
        return *(HINSTANCE__**) ((nint) pThis + 4);
    }

    internal static void FreeBstr(ATL.CComBSTR* pThis)
    {
        SysFreeString(*(char**) pThis);
    }

    internal static ATL.CAtlException* InitAtlException(ATL.CAtlException* pThis, int hr)
    {
        *(int*) pThis = hr;
        return pThis;
    }

    /// <summary>
    /// Same mapping as in InitCriticalSection: values that are zero or negative as signed ints are
    /// kept, and positive values become 0x8007xxxx from their low 16 bits.
    /// </summary>
    internal static int HRESULT_FROM_WIN32(uint x)
    {
        uint lenth;

        if ((int) x <= 0)
            lenth = x;
        else
            lenth = (x & 0xFFFF) | 2147942400;

        return (int) lenth;
    }

    /// <summary>
    /// Reads only the length at +16. The capacity and storage mode are not consulted.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsStringEmpty(std.dy* text) => (byte) (*(int*) ((nint) text + 16) == 0 ? 1 : 0) != 0;

    internal static std.kz* CopyCharAllocator(std.kz* __this, std.kz* _Right)
    {
        return __this;
    }

    internal static uint GetStringSize(std.dy* text) => (uint) (*(int*) ((nint) text + 16));

    internal static sbyte* GetNarrowStringPointer(std.lz* text)
    {
        sbyte* q = (sbyte*) text;

        int isSSO;
        if (16u > (uint) (*(int*) ((nint) text + 20)))
            isSSO = 0;
        else
            isSSO = 1;
        if ((byte) isSSO != 0)
            q = *(sbyte**) text;

        return q;
    }

    internal static sbyte* GetStringPointer(std.dy* text)
    {
        sbyte* q = (sbyte*) text;

        int isSSO;
        if (16u > (uint) (*(int*) ((nint) text + 20)))
            isSSO = 0;
        else
            isSSO = 1;
        if ((byte) isSSO != 0)
            q = *(sbyte**) text;

        return q;
    }

    internal static uint GetStringLength(std.dy* text) => (uint) (*(int*) ((nint) text + 16));

    internal static std.kz* MoveCharAllocator(std.kz* _Arg) => _Arg;

    internal static std.kz* PassCharAllocator(std.kz* _Arg) => _Arg;

    internal static std.lz* ForwardNarrowString(std.lz* _Val) => _Val;

    internal static std.dy* MoveString(std.dy* _Arg) => _Arg;

    internal static void DestroyCharAllocator(std.ll* text) { }

    internal static void DestroyCharPointer(std.kz* allocator, sbyte** _Ptr) { }

    /// <summary>
    /// Narrow counterpart of TidyWideString. The large state starts at capacity 16, and capacity
    /// plus one bytes are freed before the object returns to length 0 and capacity 15.
    /// </summary>
    internal static void TidyString(std.dy* text)
    {
        uint cap = (uint) (*(int*) ((nint) text + 20));
        int isSSO;
        if (16u > cap)
            isSSO = 0;
        else
            isSSO = 1;
        if ((byte) isSSO != 0)
            DeallocateBytes(*(void**) text, cap + (uint) 1, (uint) 1);
        *(int*) ((nint) text + 16) = 0;
        *(int*) ((nint) text + 20) = 15;
        *(sbyte*) text = 0;
    }

    internal static std.kz* GetCharAllocatorReference(std.kz* allocator) => allocator;

    internal static std.lz._Bxty* ForwardNarrowBuffer(std.lz._Bxty* buffer) => buffer;

    internal static void DestroyNarrowBuffer(std.lz._Bxty* buffer) { }

    /// <summary>
    /// Sets the empty inline state without freeing anything. Calling it on a large string would
    /// lose the heap pointer unless TidyString ran first.
    /// </summary>
    internal static void ResetString(std.dy* text)
    {
        *(int*) ((nint) text + 16) = 0;
        *(int*) ((nint) text + 20) = 15;
        *(sbyte*) text = 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsNarrowStringLarge(std.lz* text)
    {
        int isSSO;
        if (16u > (uint) (*(int*) ((nint) text + 20)))
            isSSO = 0;
        else
            isSSO = 1;

        return isSSO != 0;
    }

    internal static sbyte* GetConstNarrowStringPointer(std.lz* text)
    {
        sbyte* q = (sbyte*) text;

        int isSSO;
        if (16u > (uint) (*(int*) ((nint) text + 20)))
            isSSO = 0;
        else
            isSSO = 1;
        if ((byte) isSSO != 0)
            q = *(sbyte**) text;

        return q;
    }

    internal static sbyte* MoveChars(sbyte* _First1, sbyte* _First2, uint _Count)
    {
        return (sbyte*) memmove(_First1, _First2, _Count);
    }

    internal static std.lz* GetNarrowStringValue(std.lt* text) => (std.lz*) text;

    internal static std.lz* GetNarrowStringValue(std.ll* text) => (std.lz*) text;

    internal static uint GetCharAllocatorMaxSize(std.kz* allocator) => uint.MaxValue;

    internal static std.kz* GetCharAllocator(std.lt* text) => (std.kz*) text;

    internal static std.kz* GetCharAllocator(std.ll* text) => (std.kz*) text;

    /// <summary>
    /// Returns a pointer to the smaller value. On a tie the left pointer is returned.
    /// </summary>
    internal static uint* MinReference(uint* _Left, uint* _Right)
    {
        uint* result;
        if (*_Right >= *_Left)
            result = _Left;
        else
            result = _Right;
        return result;
    }

    internal static int GetIntMax()
    {
        return int. MaxValue;
    }

    internal static uint GetStringMaxSize(std.dy* text) => 0x7fffffff;

    internal static std.lz* GetConstNarrowStringValue(std.lt* text) => (std.lz*) text;

    internal static std.lz* GetConstNarrowStringValue(std.ll* text) => (std.lz*) text;

    /// <summary>
    /// Returns a pointer to the larger value. On a tie the left pointer is returned.
    /// </summary>
    internal static uint* MaxReference(uint* _Left, uint* _Right)
    {
        uint* result;
        if (*_Left >= *_Right)
            result = _Left;
        else
            result = _Right;
        return result;
    }

    internal static std.kz* GetConstCharAllocator(std.lt* text) => (std.kz*) text;

    internal static std.kz* GetConstCharAllocator(std.ll* text) => (std.kz*) text;

    /// <summary>
    /// Returns null for a zero count without allocating. Callers must pass the same count and size
    /// to DeallocateBytes.
    /// </summary>
    internal static void* AllocateBytes(uint _Count, uint _Sz, [MarshalAs(UnmanagedType.U1)] bool _Try_aligned_allocation)
    {
        if (_Count == 0)
            return null;

        // If _Count * _Sz would exceed 32 bits, mwi is called before any multiplication result is
        // used.
        if (uint. MaxValue / _Sz < _Count)
            mwi();

        void* _Ptr;
        uint _Bytes = _Count * _Sz;
        // Blocks of 4096 bytes or more get 35 extra bytes: room to round up to a 32-byte boundary
        // plus 4 bytes to store the original address.
        if (_Try_aligned_allocation && 4096 <= _Bytes)
        {
            // If adding 35 wraps around, the block size ends up no larger than the byte count.
            // That case is sent to mwi.
            uint _Block_size = _Bytes + 35;
            if (_Block_size <= _Bytes)
                mwi();

            uint _Alloc = (uint) @new(_Block_size);
            if (_Alloc == 0)
                _invalid_parameter_noinfo_noreturn();

            // Rounds up to a 32-byte boundary and stores the raw address in the 4 bytes just
            // before it. For example, raw 0x1008 becomes 0x1020, with 0x1008 stored at 0x101C.
            _Ptr = (void*) ((_Alloc + 35) & 0xFFFFFFE0u);
            *(int*) ((nint) _Ptr - 4) = (int) _Alloc;
        }
        else
        {
            _Ptr = @new(_Bytes);
            if (_Ptr == null)
                _invalid_parameter_noinfo_noreturn();
        }

        return _Ptr;
    }

    /// <summary>
    /// One byte per character, so the aligned path starts at 4096 characters.
    /// </summary>
    internal static sbyte* AllocateChars(std.kz* allocator, uint _Count)
    {
        return (sbyte*) AllocateBytes(_Count, 1, true);
    }

    internal static void OrphanAllProxy(std._Container_base0* container) { }

    internal static void AssignChar(sbyte* _Left, sbyte* _Right)
    {
        *_Left = *_Right;
    }

    internal static sbyte* UnfancyChar(sbyte* _Ptr) => _Ptr;

    /// <summary>
    /// Mirrors AllocateBytes. Only blocks that were large enough to be aligned carry a stored raw
    /// address.
    /// </summary>
    internal static void DeallocateBytes(void* _Ptr, uint _Count, uint _Sz)
    {
        // An overflowing count is also sent down this branch, where it fails the check below.
        if (_Count > uint. MaxValue / _Sz || 4096 <= _Count * _Sz)
        {
            uint _Alloc = 0;
            bool valid = false;
            // The pointer must be 32-byte aligned, and the raw address stored 4 bytes before it
            // must lie below it.
            if (_Count <= uint. MaxValue / _Sz && ((nint) _Ptr & 31) == 0)
            {
                _Alloc = (uint) *(int*) ((nint) _Ptr - 4);
                if (_Alloc < (nuint) _Ptr)
                {
                    // The gap must be between 4 and 35 bytes, the only range the alignment step
                    // can produce. In the 0x1008 to 0x1020 example it is 24.
                    uint distance = (uint) (int) ((nint) _Ptr - (int) _Alloc);
                    valid = 4 <= distance && distance <= 35;
                }
            }

            if (!valid)
                _invalid_parameter_noinfo_noreturn();

            // The raw address, not the aligned one, is what was returned by @new, so that address
            // is the one released.
            _Ptr = (void*) _Alloc;
        }

        delete(_Ptr);
    }

    internal static void DeallocateChars(std.kz* allocator, sbyte* _Ptr, uint _Count)
    {
        DeallocateBytes(_Ptr, _Count, 1);
    }

    /// <summary>
    /// Returns the given storage unchanged without allocating, matching the empty two-argument
    /// delete above.
    /// </summary>
    internal static void* @new(uint _Size, void* _Where) => _Where;

    internal static sbyte** ForwardCharPointer(sbyte** _Arg) => _Arg;

    internal static void ConstructCharPointer(std.kz* allocator, sbyte** _Ptr, sbyte** source)
    {
        *_Ptr = *source;
    }

    internal static sbyte** MoveCharPointer(sbyte** _Val) => _Val;

    internal static uint ConvertSize(uint _Len) => _Len;

    /// <summary>
    /// Counts bytes up to the first zero. An empty string yields 0, and the terminator is never
    /// counted.
    /// </summary>
    internal static uint GetCharTraitsLength(sbyte* _First)
    {
        sbyte* _Last = _First;
        if (*_First != 0)
        {
            do
            {
                _Last += 1;
            } while (*_Last != 0);
        }

        return (uint) (int) ((nint) _Last - (nint) _First);
    }

    /// <summary>
    /// Measures the zero-terminated source and passes the pointer with that count to hrf. Its
    /// result is returned.
    /// </summary>
    internal static std.dy* AssignCString(std.dy* __this, sbyte* _Ptr)
    {
        sbyte* _Last = _Ptr;
        if (*_Ptr != 0)
        {
            do
            {
                _Last += 1;
            } while (*_Last != 0);
        }

        int _Count = (int) ((nint) _Last - (nint) _Ptr);
        return hrf(__this, _Ptr, (uint) _Count);
    }

    /// <summary>
    /// Saves a document to an Elements database.
    /// </summary>
    /// <param name="elementsData">An Elements data structure with the information about the current file.</param>
    /// <param name="operation">One of the ElementsUploadType enumerator values</param>
    internal static void ElementsUpload(ElementsFileData* elementsData, ElementsUploadType operation)
    {
        ElementsInterfaceEventHandler.Instance.SaveElementsFile(elementsData, operation);
    }

    /// <summary>
    /// Shows the Elements browser interface.
    /// </summary>
    internal static void ElementsBrowse(ElementsFileData* eData)
    {
        ElementsInterfaceEventHandler.Instance.ShowElementsBrowserInterface(eData);
    }

    /// <summary>
    /// Returns the latest Elements notification.
    /// </summary>
    internal static int ElementsGetLastNotification()
    {
        return (int) ElementsInterfaceEventHandler.Instance.GetLastNotification();
    }

    internal static void DestroyCString(ATL.auq* pThis)
    {
        klg((ATL.aku*) pThis);
    }

    internal static sbyte* GetCStringBuffer(ATL.aku* pThis)
    {
        return *(sbyte**) pThis;
    }

    internal static sbyte* GetConversionBuffer(ATL.cck* pThis)
    {
        return *(sbyte**) pThis;
    }

    /// <summary>
    /// Only heap memory is freed. When the pointer still equals the inline buffer at +4, nothing is
    /// released.
    /// </summary>
    internal static void FreeConversionBuffer(ATL.cck* pThis)
    {
        sbyte* psz = *(sbyte**) pThis;
        if ((nint) psz != (nint) pThis + 4)
            free(psz);
    }

    /// <summary>
    /// The pointer at offset 0 is aimed at the inline buffer at +4 before InitConversionBuffer
    /// runs. That way AllocateHeapBuffer sees the fixed-buffer state.
    /// </summary>
    internal static ATL.cck* InitConversion(ATL.cck* pThis, sbyte* psz)
    {
        *(int*) pThis = (int) ((nint) pThis + 4);
        InitConversionBuffer(pThis, psz);
        return pThis;
    }

    /// <summary>
    /// A non-null pointer whose upper 16 bits are all zero is read as a resource number. For
    /// example, 0x0065 gives ID 101.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool LoadStringFromResourceId(ATL.auq* pThis, void* pv)
    {
        HINSTANCE__* hInst;
        uint nID;

        bool processed = false;
        if (pv != null && ((nint) pv & -65536) == 0)
        {
            nID = (ushort) (nint) pv;
            hInst = kmm(nID, 0);

            if (hInst != null)
            {
                klj(pThis, hInst, nID);
            }

            // Reports the value as handled whenever it looked like an ID, even if kmm found no
            // instance and nothing was loaded.
            processed = true;
        }

        return processed;
    }

    /// <summary>
    /// A null source is treated as length 0 rather than being measured, and both are passed to klo.
    /// </summary>
    internal static ATL.auq* AssignAnsiString(ATL.auq* __this, sbyte* pszSrc)
    {
        int nCharLength;
        if (pszSrc == null)
            nCharLength = 0;
        else
        {
            sbyte* _Last = pszSrc;
            if (*pszSrc != 0)
            {
                do
                {
                    _Last += 1;
                } while (*_Last != 0);
            }

            nCharLength = (int) ((nint) _Last - (nint) pszSrc);
        }

        klo((ATL.aku*) __this, pszSrc, nCharLength);
        return __this;
    }

    internal static ATL.IAtlStringMgr* GetStringManager() => knq();

    /// <summary>
    /// A null source sets the pointer at offset 0 to null instead of allocating.
    /// </summary>
    internal static void InitConversionBuffer(ATL.cck* pThis, sbyte* psz)
    {
        if (psz == null)
            *(int*) pThis = 0;
        else
        {
            sbyte* _Last = psz;
            if (*psz != 0)
            {
                do
                {
                    _Last += 1;
                } while (*_Last != 0);
            }

            // The length includes the terminator, so "abc" needs 4 bytes.
            int l = (int) ((nint) _Last - (nint) psz + 1);
            // Uses the inline 128-byte area at +4 when the text fits, and heap memory otherwise.
            AllocateHeapBuffer((sbyte**) pThis, l, (sbyte*) pThis + 4, 128);
            // Results 0 and 80 count as success. Result 12 passes 0x8007000E to kis, 22 and 34
            // pass 0x80070057, and any other value passes 0x80004005.
            switch (kmp(*(void**) pThis, (uint) l, psz, (uint) l))
            {
                case 0:
                case 80:
                    break;

                case 12:
                    kis(unchecked((int) 0x8007000E));
                    break;

                case 22:
                case 34:
                    kis(unchecked((int) 0x80070057));
                    break;

                default:
                    kis(unchecked((int) 0x80004005));
                    break;
            }
        }
    }

    /// <summary>
    /// Returns 0 without calling klj when kmm finds no instance for the ID.
    /// </summary>
    internal static int LoadStringResource(ATL.auq* pThis, uint nID)
    {
        HINSTANCE__* hInst = kmm(nID, 0);
        if (hInst == null)
            return 0;

        return klj(pThis, hInst, nID);
    }

    /// <summary>
    /// The header sits 16 bytes before the character pointer stored at offset 0. Field +8 is the
    /// allocated length, and field +12 is the one tested by IsStringDataShared and
    /// IsStringDataLocked.
    /// </summary>
    internal static ATL.CStringData* GetCStringData(ATL.aku* pThis) => (ATL.CStringData*) (*(sbyte**) pThis - 16);

    /// <summary>
    /// Stores the character address, not the header address. This keeps the 16-byte rule that
    /// GetCStringData relies on.
    /// </summary>
    internal static void AttachCStringData(ATL.aku* pThis, ATL.CStringData* pData)
    {
        *(int*) pThis = (int) ((nint) pData + 16);
    }

    internal static ATL.aku* SetCStringFromAnsi(ATL.aku* pThis, sbyte* pszSrc)
    {
        int nCharLength;
        if (pszSrc == null)
            nCharLength = 0;
        else
        {
            sbyte* _Last = pszSrc;
            if (*pszSrc != 0)
            {
                do
                {
                    _Last += 1;
                } while (*_Last != 0);
            }

            nCharLength = (int) ((nint) _Last - (nint) pszSrc);
        }

        klo(pThis, pszSrc, nCharLength);
        return pThis;
    }

    internal static HINSTANCE__* FindResourceInstance(uint nID) => kmm(nID, 0);

    internal static void SetAnsiString(ATL.aku* pThis, sbyte* pszSrc)
    {
        int nCharLength;
        if (pszSrc == null)
            nCharLength = 0;
        else
        {
            sbyte* _Last = pszSrc;
            if (*pszSrc != 0)
            {
                do
                {
                    _Last += 1;
                } while (*_Last != 0);
            }

            nCharLength = (int) ((nint) _Last - (nint) pszSrc);
        }

        klo(pThis, pszSrc, nCharLength);
    }

    /// <summary>
    /// Uses code page 3 and no flags. GetAnsiLengthOfWide uses the same settings, so its size
    /// result matches what this call writes.
    /// </summary>
    internal static void ConvertWideToAnsi(sbyte* pszDest, int nDestLength, char* pszSrc, int nSrcLength)
    {
        WideCharToMultiByte(3u, 0u, pszSrc, nSrcLength, pszDest, nDestLength, null, null);
    }

    /// <summary>
    /// With a null destination and size 0, WideCharToMultiByte writes nothing and returns the
    /// number of bytes needed.
    /// </summary>
    internal static int GetAnsiLengthOfWide(char* pszSource, int nLength)
    {
        return WideCharToMultiByte(3u, 0u, pszSource, nLength, null, 0, null, null);
    }

    /// <summary>
    /// Null gives 0. Otherwise it counts bytes up to the terminator, without including it.
    /// </summary>
    internal static int GetAnsiStringLength(sbyte* psz)
    {
        if (psz == null)
            return 0;

        sbyte* _Last = psz;
        if (*psz != 0)
        {
            do
            {
                _Last += 1;
            } while (*_Last != 0);
        }

        return (int) ((nint) _Last - (nint) psz);
    }

    internal static sbyte* GetCStringWriteBuffer(ATL.aku* pThis, int nMinBufferLength) => PrepareCStringWrite(pThis, nMinBufferLength);

    /// <summary>
    /// A negative length is passed to kis with 0x80070057 before the header is read.
    /// </summary>
    internal static sbyte* PrepareCStringWrite(ATL.aku* pThis, int nLength)
    {
        if (nLength < 0)
            kis(unchecked((int) 0x80070057));

        ATL.CStringData* pData = (ATL.CStringData*) (*(sbyte**) pThis - 16);
        // The OR is negative if either part is negative: the int at +12 is above 1, or the
        // allocated length at +8 is below nLength. For example, +12 = 1 with allocation 64 and a
        // request for 100 gives 0 | -36, so GrowCString runs.
        if (((1 - *(int*) ((nint) pData + 12)) | (*(int*) ((nint) pData + 8) - nLength)) < 0)
        {
            GrowCString(pThis, nLength);
        }

        return *(sbyte**) pThis;
    }

    internal static void CopyCharsNoOverlap(sbyte* pchDest, uint nDestLen, sbyte* pchSrc, int nChars)
    {
        kmj(pchDest, nDestLen, pchSrc, (uint) nChars);
    }

    internal static void CopyCharsOverlap(sbyte* pchDest, uint nDestLen, sbyte* pchSrc, int nChars)
    {
        kmp(pchDest, nDestLen, pchSrc, (uint) nChars);
    }

    internal static sbyte* GetCStringPointer(ATL.aku* pThis) => *(sbyte**) pThis;

    /// <summary>
    /// First raises the requested length to at least the int at +4 of the header, then either hands
    /// it to kme or enlarges the buffer through kmd.
    /// </summary>
    internal static void GrowCString(ATL.aku* pThis, int nLength)
    {
        ATL.CStringData* pData = (ATL.CStringData*) (*(sbyte**) pThis - 16);

        int As = *(int*) ((nint) pData + 4);
        int Bs = nLength;
        int r;
        if (As <= Bs)
            r = Bs;
        else
            r = As;
        nLength = r;

        // Above 1, which is the condition IsStringDataShared tests, the request goes to kme.
        // Resizing in place is skipped.
        if (*(int*) ((nint) pData + 12) > 1)
        {
            kme(pThis, nLength);
        }
        else
        {
            int nAllocLength = *(int*) ((nint) pData + 8);
            if (nAllocLength < nLength)
            {
                int nNewAllocLength = nAllocLength;
                // Above 2^30, growth is a flat 1 MiB to avoid overflowing int. Otherwise the
                // allocation grows by half, so 100 becomes 150.
                if (nNewAllocLength > 1 << 30)
                    nNewAllocLength = nNewAllocLength + 1024 * 1024;
                else
                    nNewAllocLength = nNewAllocLength / 2 + nNewAllocLength;
                int Cs = nNewAllocLength;
                int Ds = nLength;
                // The larger of the grown size and the request wins. With allocation 100, a
                // request for 120 gets 150, while a request for 200 gets exactly 200.
                if (Cs >= Ds)
                    nNewAllocLength = Cs;
                else
                    nNewAllocLength = Ds;
                kmd(pThis, nNewAllocLength);
            }
        }
    }

    internal static void ThrowOutOfMemory()
    {
        kis(unchecked((int) 0x8007000E));
    }

    /// <summary>
    /// The fixed buffer is never freed, only heap memory that differs from it.
    /// </summary>
    internal static void FreeHeapBuffer(sbyte* pBuff, sbyte* pszFixedBuffer, int nFixedBufferLength)
    {
        if (pBuff != pszFixedBuffer)
        {
            free(pBuff);
        }
    }

    /// <summary>
    /// Null output pointer, negative length and null fixed buffer are each passed to kis with
    /// 0x80070057 before anything is touched.
    /// </summary>
    internal static void AllocateHeapBuffer(sbyte** ppBuff, int nLength, sbyte* pszFixedBuffer, int nFixedBufferLength)
    {
        if (ppBuff == null) kis(unchecked((int) 0x80070057));

        if (nLength < 0) kis(unchecked((int) 0x80070057));

        if (pszFixedBuffer == null) kis(unchecked((int) 0x80070057));

        // There are four cases. Heap memory that must stay large is resized with _recalloc. Heap
        // memory that now fits is freed and replaced by the fixed buffer. Fixed storage that is
        // too small gets fresh calloc memory. Otherwise the fixed buffer stays in use.
        sbyte* ptr = *ppBuff;
        if (ptr != pszFixedBuffer)
        {
            if (nLength > nFixedBufferLength)
            {
                sbyte* pValue = (sbyte*) _recalloc(ptr, (uint) nLength, 1);
                if (pValue == null)
                {
                    kis(unchecked((int) 0x8007000E));
                }

                *ppBuff = pValue;
            }
            else
            {
                // The length fits in the fixed buffer, so the heap block is released and the
                // inline area is used again.
                free(ptr);
                *ppBuff = pszFixedBuffer;
            }
        }
        else if (nLength > nFixedBufferLength)
            *ppBuff = (sbyte*) calloc((uint) nLength, 1);
        else
            *ppBuff = pszFixedBuffer;

        // Catches a failed calloc, which is the only path above that can leave a null pointer
        // without having already called kis.
        if (*ppBuff == null)
        {
            kis(unchecked((int) 0x8007000E));
        }
    }

    /// <summary>
    /// True when the int at +12 exceeds 1. PrepareCStringWrite and GrowCString use the same test to
    /// decide whether the buffer can be changed in place.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsStringDataShared(ATL.CStringData* pData) => (byte) (*(int*) ((nint) pData + 12) > 1 ? 1 : 0) != 0;
}
