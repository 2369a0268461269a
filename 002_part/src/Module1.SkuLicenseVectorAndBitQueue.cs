/*
 * Low-level helpers that work on raw 32-bit memory layouts addressed by byte offset. The first
 * layout is a vector of 104-byte SKU_FNELicense records held as three pointers: first at offset 0,
 * last at 4 and end of capacity at 8. The second is a string whose word at offset 20 selects where
 * its characters live (heap buffer pointer at 0 when it is 16 or more, inline bytes otherwise),
 * with the length at offset 16. The third is the deque behind BitQueue, which keeps a map of block
 * pointers at 4, the map size at 8, the start offset at 12 and the element count at 16. Memory
 * comes from kkf and goes back through kkm with the same pointer, count and element size.
 */
using Microsoft.VisualC;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal static unsafe partial class Module1
{
    /// <summary>
    /// Builds a begin iterator by copying the vector's first pointer (offset 0) into the iterator's
    /// single word, and returns that iterator.
    /// </summary>
    internal static std.cpj* mdk(std.cpi* self, std.cpj* iterator)
    {
        var first = (SKU_FNELicense*)(*(int*)self);
        *(int*)iterator = (int)first;
        var result = iterator;
        return result;
    }

    internal static void mdl(std.cpi* self, SKU_FNELicense* value)
    {
        // Forwards the record to mdm unchanged.
        mdm(self, value);
    }

    internal static void mdn(std.cpi* self)
    {
        // Delegates to mdx, which destroys every record and releases the buffer.
        mdx(self);
    }

    /// <summary>
    /// Zeroes first, last and end, giving an empty vector: med and mep then report 0 and meb
    /// reports false.
    /// </summary>
    internal static std.cpi* mdo(std.cpi* self)
    {
        *(int*)self = 0;
        *(int*)((sbyte*)self + 4) = 0;
        *(int*)((sbyte*)self + 8) = 0;
        return self;
    }

    /// <summary>
    /// Finds the first byte equal to ch at or after offset and returns its index counted from the
    /// start of the string, or uint.MaxValue when there is none. Example: "abcb" (size 4), ch 'b',
    /// offset 2 searches "cb" and returns 3.
    /// </summary>
    internal static uint lrl(std.dy* self, sbyte ch, uint offset)
    {
        var str = (std.lz*)self;
        var data = (sbyte*)str;
        // A capacity word of 16 or more means the characters sit in a heap buffer whose pointer is
        // stored at offset 0; otherwise they are stored inline starting at offset 0.
        bool isLarge = 16u <= (uint)(*(int*)((sbyte*)str + 20));
        if (isLarge)
        {
            data = (sbyte*)(*(int*)str);
        }

        var size = (uint)(*(int*)((sbyte*)str + 16));
        // An offset at or past the size, which includes every offset on an empty string, returns
        // uint.MaxValue without calling memchr, so size - offset can never wrap around.
        bool inRange = offset < size;
        uint result;
        if (inRange)
        {
            var found = (sbyte*)memchr(data + offset, (int)ch, size - offset);
            bool isFound = found != null;
            if (isFound)
            {
                // The difference is taken from data and not from data + offset, so the index is
                // absolute within the string.
                result = (uint)((int)(found - data));
            }
            else
            {
                result = uint.MaxValue;
            }
        }
        else
        {
            result = uint.MaxValue;
        }

        return result;
    }

    /// <summary>
    /// Works out the character pointers of both strings with the same inline-or-heap rule and hands
    /// lrs this string's data and length, the start offset, and the other string's data and length.
    /// </summary>
    internal static uint lrl(std.dy* self, std.dy* right, uint offset)
    {
        std.lz* other;
        var str = (std.lz*)self;
        other = (std.lz*)right;
        var otherData = (sbyte*)other;
        bool otherIsLarge = 16u <= (uint)(*(int*)((sbyte*)other + 20));
        if (otherIsLarge)
        {
            otherData = (sbyte*)(*(int*)other);
        }

        var data = (sbyte*)str;
        bool isLarge = 16u <= (uint)(*(int*)((sbyte*)str + 20));
        if (isLarge)
        {
            data = (sbyte*)(*(int*)str);
        }

        return lrs(data, (uint)(*(int*)((sbyte*)str + 16)), offset, otherData, (uint)(*(int*)((sbyte*)other + 16)));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool mdp(std.cph* self, std.cph* right)
    {
        // Two iterators are equal exactly when they hold the same record address.
        var result = *(int*)self == *(int*)right;
        return result;
    }

    /// <summary>
    /// Steps to the next record by adding the 104-byte record size to the stored address.
    /// </summary>
    internal static std.cph* mdh(std.cph* self)
    {
        *(int*)self += 104;
        var result = self;
        return result;
    }

    /// <summary>
    /// Stores only the pointer; the vector argument has no effect on the result.
    /// </summary>
    internal static std.cpj* mdq(std.cpj* self, SKU_FNELicense* pointer, std._Container_base0* vector)
    {
        *(int*)self = (int)pointer;
        return self;
    }

    /// <summary>
    /// Gives the address of the vector's last pointer (offset 4).
    /// </summary>
    internal static SKU_FNELicense** mdr(std.cpk* self)
    {
        return (SKU_FNELicense**)((sbyte*)self + 4);
    }

    /// <summary>
    /// Gives the address of the vector's first pointer (offset 0).
    /// </summary>
    internal static SKU_FNELicense** mds(std.cpk* self)
    {
        return (SKU_FNELicense**)self;
    }

    /// <summary>
    /// Both views start at the same address, so the object itself is returned under another type.
    /// </summary>
    internal static std.cpl* mdt(std.cpk* self)
    {
        return (std.cpl*)self;
    }

    internal static std.cpm* mdu(std.cpk* self)
    {
        return (std.cpm*)self;
    }

    /// <summary>
    /// Resets first, last and end to null, giving an empty vector.
    /// </summary>
    internal static std.cpk* mdv(std.cpk* self)
    {
        *(int*)self = 0;
        *(int*)((sbyte*)self + 4) = 0;
        *(int*)((sbyte*)self + 8) = 0;
        return self;
    }

    /// <summary>
    /// Destroys each record from first up to last with mfa, then frees the whole allocation and
    /// clears all three pointers. A vector whose first pointer is null is left as it is.
    /// </summary>
    internal static void mdx(std.cpi* self)
    {
        bool hasStorage = *(int*)self != 0;
        if (hasStorage)
        {
            var first = (SKU_FNELicense*)(*(int*)self);
            var last = (SKU_FNELicense*)(*(int*)((sbyte*)self + 4));
            var current = first;
            while (current != last)
            {
                mfa(current, 0u);
                current = (SKU_FNELicense*)((sbyte*)current + 104);
            }

            // The count is taken from end of capacity, not from last, so kkm gets the same count
            // the buffer was allocated with. Example: end = first + 312 gives 3.
            var count = (uint)((*(int*)((sbyte*)self + 8) - *(int*)self) / 104);
            var storage = (SKU_FNELicense*)(*(int*)self);
            kkm((void*)storage, count, (uint)104u);
            *(int*)self = 0;
            *(int*)((sbyte*)self + 4) = 0;
            *(int*)((sbyte*)self + 8) = 0;
        }
    }

    /// <summary>
    /// Destroys and frees the current buffer, then installs newVector. Because the old buffer is
    /// freed first, newVector has to be a separate allocation.
    /// </summary>
    internal static void mdy(std.cpi* self, SKU_FNELicense* newVector, uint newSize, uint newCapacity)
    {
        bool hasStorage = *(int*)self != 0;
        if (hasStorage)
        {
            var last = (SKU_FNELicense*)(*(int*)((sbyte*)self + 4));
            var first = (SKU_FNELicense*)(*(int*)self);
            var current = first;
            while (current != last)
            {
                mfa(current, 0u);
                current = (SKU_FNELicense*)((sbyte*)current + 104);
            }

            var count = (uint)((*(int*)((sbyte*)self + 8) - *(int*)self) / 104);
            var storage = (SKU_FNELicense*)(*(int*)self);
            // The freed count comes from the old end of capacity, in the same way as in mdx.
            kkm((void*)storage, count, (uint)104u);
        }

        *(int*)self = (int)newVector;
        *(int*)((sbyte*)self + 4) = (int)((sbyte*)newVector + (int)newSize * 104);
        *(int*)((sbyte*)self + 8) = (int)((sbyte*)newVector + (int)newCapacity * 104);
    }

    /// <summary>
    /// True when end of capacity and last differ, meaning at least one free record slot remains
    /// after last.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool meb(std.cpi* self)
    {
        var result = *(int*)((sbyte*)self + 8) != *(int*)((sbyte*)self + 4);
        return result;
    }

    internal static uint med(std.cpi* self)
    {
        // Size is the byte distance from first to last divided by 104. Example: a distance of 208
        // gives 2.
        var result = (uint)((*(int*)((sbyte*)self + 4) - *(int*)self) / 104);
        return result;
    }

    /// <summary>
    /// Requests count records of 104 bytes each from kkf.
    /// </summary>
    internal static SKU_FNELicense* mee(std.cpm* self, uint count)
    {
        var allocated = (SKU_FNELicense*)kkf(count, (uint)104u, true);
        return allocated;
    }

    /// <summary>
    /// Releases with the same count and record size that were used to allocate, matching the kkf
    /// call in mee.
    /// </summary>
    internal static void mef(std.cpm* self, SKU_FNELicense* ptr, uint count)
    {
        kkm((void*)ptr, count, (uint)104u);
    }

    internal static std.cpl* meg(std.cpn* self)
    {
        return (std.cpl*)self;
    }

    internal static std.cpm* meh(std.cpn* self)
    {
        return (std.cpm*)self;
    }

    internal static void mei(std.cph* self, std.cph* other)
    {
    }

    /// <summary>
    /// Same as mdq for this iterator type: only the pointer is kept.
    /// </summary>
    internal static std.cph* mej(std.cph* self, SKU_FNELicense* pointer, std._Container_base0* vector)
    {
        *(int*)self = (int)pointer;
        return self;
    }

    /// <summary>
    /// Returns a fixed constant and never reads the allocator.
    /// </summary>
    internal static uint mek(std.cpm* allocator)
    {
        uint result = 41297762u;
        return result;
    }

    internal static SKU_FNELicense** mel(std.cpk* self)
    {
        // Gives the address of the end-of-capacity pointer (offset 8); ntx returns the same slot.
        return (SKU_FNELicense**)((sbyte*)self + 8);
    }

    internal static SKU_FNELicense** ntx(std.cpk* self)
    {
        return (SKU_FNELicense**)((sbyte*)self + 8);
    }

    /// <summary>
    /// Same slot as mdr (offset 4, last).
    /// </summary>
    internal static SKU_FNELicense** ntr(std.cpk* self)
    {
        return (SKU_FNELicense**)((sbyte*)self + 4);
    }

    /// <summary>
    /// Same slot as mds (offset 0, first).
    /// </summary>
    internal static SKU_FNELicense** nts(std.cpk* self)
    {
        return (SKU_FNELicense**)self;
    }

    internal static std.cpm* ntu(std.cpk* self)
    {
        return (std.cpm*)self;
    }

    internal static void mem(std.cpk* self)
    {
    }

    /// <summary>
    /// Destroys the records in [first, last) in 104-byte steps and does not free memory; an empty
    /// range does nothing.
    /// </summary>
    internal static void men(std.cpi* self, SKU_FNELicense* first, SKU_FNELicense* last)
    {
        var current = first;
        while (current != last)
        {
            mfa(current, 0u);
            current = (SKU_FNELicense*)((sbyte*)current + 104);
        }
    }

    /// <summary>
    /// Forwards the copy of [first, last) into dest to mez, with the vector reused as the allocator
    /// argument; the tag is not passed on.
    /// </summary>
    internal static void meo(std.cpi* self, SKU_FNELicense* first, SKU_FNELicense* last, SKU_FNELicense* dest, std.oi tag)
    {
        mez(first, last, dest, (std.cpm*)self);
    }

    internal static uint mep(std.cpi* self)
    {
        // Capacity is the byte distance from first to end of capacity divided by 104.
        uint result = (uint)((*(int*)((sbyte*)self + 8) - *(int*)self) / 104);
        return result;
    }

    internal static std.cpm* ntw(std.cpn* self)
    {
        return (std.cpm*)self;
    }

    internal static std.cpl* ntt(std.cpk* self)
    {
        return (std.cpl*)self;
    }

    internal static std.cpl* ntv(std.cpn* self)
    {
        return (std.cpl*)self;
    }

    internal static std.cpl* meq(std.cpl* value)
    {
        var result = value;
        return result;
    }

    internal static SKU_FNELicense* mer(SKU_FNELicense* arg)
    {
        var result = arg;
        return result;
    }

    internal static SKU_FNELicense* met(SKU_FNELicense* ptr)
    {
        var result = ptr;
        return result;
    }

    /// <summary>
    /// Destroys one record in place and leaves its memory allocated.
    /// </summary>
    internal static void mev(std.cpm* allocator, SKU_FNELicense* ptr)
    {
        mfa(ptr, 0u);
    }

    /// <summary>
    /// Raw-buffer form of the single-byte lrl search: it returns an index measured from haystack,
    /// and uint.MaxValue when startAt is not below haystackSize or when no byte matches.
    /// </summary>
    internal static uint mew(sbyte* haystack, uint haystackSize, uint startAt, sbyte ch)
    {
        uint result;
        if (startAt < haystackSize)
        {
            var found = (sbyte*)memchr(haystack + startAt, (int)ch, haystackSize - startAt);
            bool isFound = found != null;
            if (isFound)
            {
                result = (uint)((int)(found - haystack));
            }
            else
            {
                result = uint.MaxValue;
            }
        }
        else
        {
            result = uint.MaxValue;
        }

        return result;
    }

    internal static std.cpn* mex(std.cpn* self, std._Zero_then_variadic_args_t tag)
    {
        *(int*)self = 0;
        *(int*)((sbyte*)self + 4) = 0;
        *(int*)((sbyte*)self + 8) = 0;
        return self;
    }

    /// <summary>
    /// Same range destruction as men; the allocator argument is not used.
    /// </summary>
    internal static void mey(SKU_FNELicense* first, SKU_FNELicense* last, std.cpm* allocator)
    {
        var current = first;
        while (current != last)
        {
            mfa(current, 0u);
            current = (SKU_FNELicense*)((sbyte*)current + 104);
        }
    }

    internal static std.cpl* mfb(std.cpl* self)
    {
        *(int*)self = 0;
        *(int*)((sbyte*)self + 4) = 0;
        *(int*)((sbyte*)self + 8) = 0;
        return self;
    }

    internal static void mfc(std.cpi* self, SKU_FNELicense* first, SKU_FNELicense* last)
    {
    }

    internal static std.cpm* mfd(std.cpm* self)
    {
        return self;
    }

    /// <summary>
    /// Advances the first parameter itself while destroying each record; the caller's own pointer
    /// is not changed.
    /// </summary>
    internal static void mfe(SKU_FNELicense* first, SKU_FNELicense* last, std.cpm* allocator, std.rr tag)
    {
        while (first != last)
        {
            mfa(first, 0u);
            first = (SKU_FNELicense*)((sbyte*)first + 104);
        }
    }

    internal static SKU_FNELicense* mff(SKU_FNELicense* src)
    {
        var result = src;
        return result;
    }

    /// <summary>
    /// Writes src into the pointer slot at dest and returns dest.
    /// </summary>
    internal static SKU_FNELicense** mfi(SKU_FNELicense** dest, SKU_FNELicense* src)
    {
        *(int*)dest = (int)src;
        var result = dest;
        return result;
    }

    internal static SKU_FNELicense* mfj(SKU_FNELicense* arg)
    {
        var result = arg;
        return result;
    }

    internal static SKU_FNELicense* mfl(SKU_FNELicense* arg)
    {
        var result = arg;
        return result;
    }

    /// <summary>
    /// Clears the two words of the proxy.
    /// </summary>
    internal static std._Container_proxy* mfm(std._Container_proxy* self)
    {
        *(int*)self = 0;
        *(int*)((sbyte*)self + 4) = 0;
        return self;
    }

    internal static std._Container_base12* knt(std._Container_base12* self)
    {
        *(int*)self = 0;
        return self;
    }

    internal static void mfn(std._Container_base12* self)
    {
    }

    internal static std._Iterator_base12* kex(std._Iterator_base12* self)
    {
        *(int*)self = 0;
        *(int*)((sbyte*)self + 4) = 0;
        return self;
    }

    internal static void mfp(std._Container_base12* self)
    {
    }

    /// <summary>
    /// Stores the two values at offsets 0 and 4 of the block.
    /// </summary>
    internal static SBlock* mfq(SBlock* self, uint left, uint right)
    {
        *(int*)self = (int)left;
        *(int*)((sbyte*)self + 4) = (int)right;
        return self;
    }

    /// <summary>
    /// Copies both words of another block.
    /// </summary>
    [SpecialName]
    internal static SBlock* mfq(SBlock* self, SBlock* roBlock)
    {
        *(int*)self = *(int*)roBlock;
        *(int*)((sbyte*)self + 4) = *(int*)((sbyte*)roBlock + 4);
        return self;
    }

    internal static void mfs(BitQueue* self)
    {
        // Treats the BitQueue as the deque it wraps and hands it to mgb.
        mgb((std.cpt*)self);
    }

    /// <summary>
    /// Pushes the low n bits of bits, least significant first. Example: bits 5 (binary 101) with n
    /// 3 pushes 1, 0, 1. Once n exceeds 8, every shift has already emptied the byte, so the extra
    /// pushes are zeros; an n of zero or less pushes nothing.
    /// </summary>
    internal static void mfu(BitQueue* self, byte bits, int n)
    {
        for (var i = 0; i < n; i++)
        {
            mft(self, (byte)(bits & 1));
            bits >>= 1;
        }
    }

    internal static byte mfv(BitQueue* self)
    {
        byte result;
        // An empty queue (count at offset 16 is zero) yields 0, the same value as a stored 0 bit;
        // mga reports emptiness on its own.
        if (*(int*)((sbyte*)self + 16) == 0)
        {
            result = 0;
        }
        else
        {
            // The front bit is read through mfz before mfy removes it, because after removal the
            // front slot no longer holds that bit.
            var bit = *mfz((std.cpt*)self);
            mfy((std.cpt*)self);
            result = bit;
        }

        return result;
    }

    internal static uint PTR_TO_UINT32(void* pointer)
    {
        // Gives the pointer's address as a 32-bit unsigned integer.
        var result = (uint)pointer;
        return result;
    }

    internal static void csBase64FreeOutput(sbyte* output)
    {
        // Passes the buffer to mtn only when it is non-null; a null buffer does nothing.
        bool hasOutput = output != null;
        if (hasOutput)
        {
            mtn(output);
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool mga(std.cpt* self)
    {
        // The queue counts as empty when its element count at offset 16 is zero.
        var result = *(int*)((sbyte*)self + 16) == 0;
        return result;
    }

    /// <summary>
    /// Returns the address of the character at offset, using the same inline-or-heap rule as lrl.
    /// No range check is made, so the caller keeps offset within the string.
    /// </summary>
    internal static sbyte* ntp(std.dy* self, uint offset)
    {
        var str = (std.lz*)self;
        var data = (sbyte*)str;
        bool isLarge = 16u <= (uint)(*(int*)((sbyte*)str + 20));
        if (isLarge)
        {
            data = (sbyte*)(*(int*)str);
        }

        var result = data + (int)offset;
        return result;
    }

    internal static void mgd(std.cpu* self)
    {
    }

    internal static void mge(std.cpv* self)
    {
    }

    internal static byte* mgf(std.cpu* self)
    {
        // Reads the iterator through its other type with mgw.
        var result = mgw((std.cpv*)self);
        return result;
    }

    internal static uint* mgg(std.cpw* self)
    {
        // Element count slot (offset 16); ntz gives the same address.
        return (uint*)((sbyte*)self + 16);
    }

    internal static uint* ntz(std.cpw* self)
    {
        return (uint*)((sbyte*)self + 16);
    }

    internal static uint* mgh(std.cpw* self)
    {
        // Start offset slot (offset 12), the logical position of the front element.
        return (uint*)((sbyte*)self + 12);
    }

    internal static uint* mgi(std.cpw* self)
    {
        // Map size slot (offset 8), the number of block pointers in the map.
        return (uint*)((sbyte*)self + 8);
    }

    internal static byte*** mgj(std.cpw* self)
    {
        // Map pointer slot (offset 4), which holds the array of block pointers.
        return (byte***)((sbyte*)self + 4);
    }

    internal static std.ug* mgk(std.cpw* self)
    {
        return (std.ug*)self;
    }

    internal static void mgl(std.cpw* self)
    {
    }

    internal static uint mgo(std.cpw* self, uint offset)
    {
        // Divides by 16 to get the block number, then masks with map size minus one to wrap it
        // into the map, which requires a power-of-two map size. Example: map size 8, offset 130
        // gives 8 & 7 = 0.
        var result = offset / 16u & (uint)(*(int*)((sbyte*)self + 8) - 1);
        return result;
    }

    /// <summary>
    /// Grows the block map so that at least count more slots exist, while keeping block slot
    /// positions that mgo still resolves correctly.
    /// </summary>
    internal static void mgq(std.cpt* self, uint count)
    {
        // The new size starts at the current size (1 if the map is empty), then doubles until it
        // is at least 8 and at least count slots larger.
        var newMapSize = (uint)((0u < (uint)(*(int*)((sbyte*)self + 8))) ? *(int*)((sbyte*)self + 8) : 1);
        while (newMapSize - (uint)(*(int*)((sbyte*)self + 8)) < count || newMapSize < 8u)
        {
            // mhe is called when doubling again would go past uint.MaxValue / 16 slots.
            bool tooLong = uint.MaxValue / 16u - newMapSize < newMapSize;
            if (tooLong)
            {
                mhe(self);
            }

            newMapSize *= 2u;
        }

        // From here count is the number of slots added. Example: size 8 with count 1 doubles to
        // 16, so count becomes 8.
        count = newMapSize - (uint)(*(int*)((sbyte*)self + 8));
        var blockOffset = (uint)(*(int*)((sbyte*)self + 12)) / 16u;
        var newMap = (byte**)kkf((uint)(*(int*)((sbyte*)self + 8)) + count, 4u, true);
        var oldMap = (sbyte*)(*(int*)((sbyte*)self + 4));
        var oldMapEnd = oldMap + *(int*)((sbyte*)self + 8) * 4;
        // The blocks from blockOffset to the old end keep the same slot indices in the new map.
        var position = (byte**)((sbyte*)newMap + (int)(blockOffset * 4u));
        position = mip((byte**)(oldMap + (int)(blockOffset * 4u)), (byte**)oldMapEnd, position);
        // Fits case: old slots 0..blockOffset-1, which hold wrapped blocks, are moved directly
        // after the tail so the run stays contiguous. The remaining new slots and new slots
        // 0..blockOffset-1 are then zeroed. Example: old size 8, blockOffset 3, count 8 puts old
        // slots 0..2 in new slots 8..10 and zeroes 11..15 and 0..2.
        bool fitsAfter = blockOffset <= count;
        if (fitsAfter)
        {
            var next = mip((byte**)oldMap, (byte**)(oldMap + (int)(blockOffset * 4u)), position);
            var fillStart = (sbyte*)next;
            var fillEnd = fillStart + (int)((count - blockOffset) * 4u);
            memset(fillStart, 0, (uint)(fillEnd - fillStart));
            var frontStart = (sbyte*)newMap;
            var frontEnd = frontStart + (int)(blockOffset * 4u);
            memset(frontStart, 0, (uint)(frontEnd - frontStart));
        }
        else
        {
            // Otherwise the first count old slots go after the tail, the slots from count to
            // blockOffset shift down to the start, and count slots after them are zeroed.
            mip((byte**)oldMap, (byte**)(oldMap + (int)(count * 4u)), position);
            var next = mip((byte**)(oldMap + (int)(count * 4u)), (byte**)(oldMap + (int)(blockOffset * 4u)), newMap);
            var fillStart = (sbyte*)next;
            var fillEnd = fillStart + (int)(count * 4u);
            memset(fillStart, 0, (uint)(fillEnd - fillStart));
        }

        bool hasOldMap = *(int*)((sbyte*)self + 4) != 0;
        if (hasOldMap)
        {
            var oldCount = (uint)(*(int*)((sbyte*)self + 8));
            var oldStorage = (byte**)(*(int*)((sbyte*)self + 4));
            // The old map is freed with its old size as the count.
            kkm((void*)oldStorage, oldCount, (uint)4u);
        }

        *(int*)((sbyte*)self + 4) = (int)newMap;
        *(int*)((sbyte*)self + 8) += (int)count;
    }

    internal static byte* mgs(std.ug* self, uint count)
    {
        // Allocates count single-byte elements for one block.
        var result = (byte*)kkf(count, (uint)1u, true);
        return result;
    }

    internal static void mgt(std.cpx* self)
    {
    }

    internal static void mgu(std.cpy* self)
    {
    }

    internal static std.ug* mgv(std.cpx* self)
    {
        return (std.ug*)self;
    }

    internal static uint mgy(std.cpy* self, uint offset)
    {
        // Same block-and-wrap computation as mgo.
        var result = offset / 16u & (uint)(*(int*)((sbyte*)self + 8) - 1);
        return result;
    }

    internal static byte** mgz(std.cpz* self, uint count)
    {
        // Allocates count map slots of 4 bytes each.
        var result = (byte**)kkf(count, (uint)4u, true);
        return result;
    }

    internal static void mha(std.cpz* self, byte** ptr, uint count)
    {
        kkm((void*)ptr, count, (uint)4u);
    }

    internal static std.cpy* mhb(std.cpw* self)
    {
        return (std.cpy*)self;
    }

    internal static std.cpy* nuc(std.cpw* self)
    {
        return (std.cpy*)self;
    }

    internal static void mhc(std.cpw* self)
    {
        // Frees the single 8-byte proxy whose pointer is in the first word, then clears that word.
        var count = 1u;
        var proxy = (std._Container_proxy*)(*(int*)self);
        kkm((void*)proxy, count, (uint)8u);
        *(int*)self = 0;
    }

    internal static uint mhg(std.cpt* self)
    {
        // Returns uint.MaxValue regardless of the deque state; mhk does the same for the
        // allocator.
        uint result = uint.MaxValue;
        return result;
    }

    internal static void mhh(std.ug* self, byte* ptr, uint count)
    {
        kkm((void*)ptr, count, (uint)1u);
    }

    internal static std.cpy* mhi(std.cpx* self)
    {
        return (std.cpy*)self;
    }

    internal static std.cpy* nud(std.cpx* self)
    {
        return (std.cpy*)self;
    }

    internal static uint mhk(std.ug* allocator)
    {
        uint result = uint.MaxValue;
        return result;
    }

    internal static std.ug* nua(std.cpw* self)
    {
        return (std.ug*)self;
    }

    internal static std._Container_proxy** mhl(std.cpw* self)
    {
        return (std._Container_proxy**)self;
    }

    internal static std._Container_proxy* mhm(std.cqa* self, uint count)
    {
        var result = (std._Container_proxy*)kkf(count, (uint)8u, true);
        return result;
    }

    internal static std.ug* nub(std.cpx* self)
    {
        return (std.ug*)self;
    }

    internal static void mhn(std.cpv* self, std.cpy* deque)
    {
        // When deque is null, self is left unchanged; otherwise it takes the proxy pointer stored
        // in the deque's first word.
        bool isNull = deque == null;
        if (!isNull)
        {
            var proxy = (std._Container_proxy*)(*(int*)deque);
            *(int*)self = (int)proxy;
        }
    }

    internal static byte* mho(byte* ptr)
    {
        var result = ptr;
        return result;
    }

    internal static void mhp(std.ug* allocator, byte* ptr, byte* value)
    {
        *ptr = *value;
    }

    internal static void mhq(std.ug* allocator, byte* ptr)
    {
    }

    internal static std.cpz* mhs(std.cpz* self, std.ug* allocator)
    {
        return self;
    }

    internal static byte** mht(byte** value)
    {
        var result = value;
        return result;
    }

    internal static void mhu(std.cpz* allocator, byte** ptr)
    {
    }

    /// <summary>
    /// Copies the pointer range with memmove, so overlapping ranges are allowed, and returns the
    /// end of the destination. Example: 3 pointers move 12 bytes and the result is dest + 12 bytes.
    /// </summary>
    internal static byte** mhv(byte** first, byte** last, byte** dest, std.cpz* allocator)
    {
        var source = (sbyte*)first;
        var sourceEnd = (sbyte*)last;
        var target = (sbyte*)dest;
        var count = (uint)(sourceEnd - source);
        memmove(target, source, count);
        dest = (byte**)(target + (int)count);
        var result = dest;
        return result;
    }

    /// <summary>
    /// Zero-fills count 4-byte slots and returns the slot just past them; mim does the same.
    /// </summary>
    internal static byte** mhw(byte** first, uint count, std.cpz* allocator)
    {
        var start = (sbyte*)first;
        var end = (byte**)((sbyte*)first + (int)(count * 4u));
        var last = (sbyte*)end;
        memset(start, 0, (uint)(last - start));
        var result = end;
        return result;
    }

    internal static void mhx(byte** first, byte** last, std.cpz* allocator)
    {
    }

    internal static std.cpy* mhy(std.cpy* value)
    {
        var result = value;
        return result;
    }

    internal static std.cqa* mhz(std.cqa* self, std.ug* allocator)
    {
        return self;
    }

    internal static void mia(std.cqa* allocator, std._Container_proxy* ptr)
    {
    }

    internal static void mib(std.cqa* allocator, std._Container_proxy* ptr)
    {
        var count = 1u;
        kkm((void*)ptr, count, (uint)8u);
    }

    internal static std._Container_proxy* mic(std._Container_proxy* ptr)
    {
        var result = ptr;
        return result;
    }

    internal static void mie(std.cqa* allocator, std._Container_proxy* ptr, uint count)
    {
        kkm((void*)ptr, count, (uint)8u);
    }

    internal static std.ug* mig(std.ug* self)
    {
        return self;
    }

    internal static byte* mih(byte* arg)
    {
        var result = arg;
        return result;
    }

    internal static byte** mii(byte** src)
    {
        var result = src;
        return result;
    }

    internal static std._Really_trivial_ptr_iterator_tag* mij(std._Really_trivial_ptr_iterator_tag* self, byte*** first, byte*** dest)
    {
        var result = self;
        return result;
    }

    /// <summary>
    /// Same memmove copy as mhv; the tags and the allocator are not used.
    /// </summary>
    internal static byte** mik(byte** first, byte** last, byte** dest, std.cpz* allocator, std._Really_trivial_ptr_iterator_tag iteratorTag, std.oi tag)
    {
        var source = (sbyte*)first;
        var sourceEnd = (sbyte*)last;
        var target = (sbyte*)dest;
        var count = (uint)(sourceEnd - source);
        memmove(target, source, count);
        var result = (byte**)(target + (int)count);
        return result;
    }

    internal static byte*** mil(byte*** dest, byte** src)
    {
        *(int*)dest = (int)src;
        var result = dest;
        return result;
    }

    internal static byte** mim(byte** first, uint count, std.cpz* allocator, std.oi tag)
    {
        var start = (sbyte*)first;
        var end = (byte**)((sbyte*)first + (int)(count * 4u));
        var last = (sbyte*)end;
        memset(start, 0, (uint)(last - start));
        var result = end;
        return result;
    }

    internal static void min(byte** first, byte** last, std.cpz* allocator, std.oi tag)
    {
    }

    internal static std._Container_proxy* mio(std._Container_proxy* arg)
    {
        var result = arg;
        return result;
    }

    /// <summary>
    /// Plain memmove copy that returns the end of the destination; mgq uses it to move map slots.
    /// </summary>
    internal static byte** mip(byte** first, byte** last, byte** dest)
    {
        var source = (sbyte*)first;
        var sourceEnd = (sbyte*)last;
        var target = (sbyte*)dest;
        var count = (uint)(sourceEnd - source);
        memmove(target, source, count);
        var result = (byte**)(target + (int)count);
        return result;
    }

    /// <summary>
    /// Zero-fills [first, last) and returns last.
    /// </summary>
    internal static byte** miq(byte** first, byte** last)
    {
        var start = (sbyte*)first;
        var end = (sbyte*)last;
        memset(start, 0, (uint)(end - start));
        var result = last;
        return result;
    }

    /// <summary>
    /// Copies an entry field by field: the UserInfo at offset 48 through mcq, the strings at 24 and
    /// 0 through gku, then the 64-bit values at 144 and 160 and the bytes at 152 to 154.
    /// </summary>
    internal static void mjb(ActivationRegEntry* self, ActivationRegEntry* rhs)
    {
        mcq((UserInfo*)((sbyte*)self + 48), (UserInfo*)((sbyte*)rhs + 48));
        gku((std.dy*)((sbyte*)self + 24), (std.dy*)((sbyte*)rhs + 24));
        gku((std.dy*)self, (std.dy*)rhs);
        *(long*)((sbyte*)self + 144) = *(long*)((sbyte*)rhs + 144);
        *((byte*)self + 152) = *((byte*)rhs + 152);
        *((byte*)self + 153) = *((byte*)rhs + 153);
        *((byte*)self + 154) = *((byte*)rhs + 154);
        *(long*)((sbyte*)self + 160) = *(long*)((sbyte*)rhs + 160);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool mjc(ActivationRegEntry* self, ActivationRegEntry* rhs)
    {
        // Checks equality by comparing, left to right with short-circuit, the string at 24 through
        // iol, byte 152, the long at 144, byte 154 and the long at 160. The string at 0, the
        // UserInfo at 48 and byte 153 take no part in the comparison.
        bool result = iol((std.dy*)((sbyte*)self + 24), (std.dy*)((sbyte*)rhs + 24)) && *((byte*)self + 152) == *((byte*)rhs + 152) && *(long*)((sbyte*)self + 144) == *(long*)((sbyte*)rhs + 144) && *((byte*)self + 154) == *((byte*)rhs + 154) && *(long*)((sbyte*)self + 160) == *(long*)((sbyte*)rhs + 160);
        return result;
    }
}
