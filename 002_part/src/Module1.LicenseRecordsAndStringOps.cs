internal unsafe partial class Module1
{
   /// <summary>
   /// Returns the address of the FNELicense pointer stored 8 bytes into the object, so callers can
   /// read or overwrite that field in place; nti computes exactly the same address.
   /// </summary>
   internal static FNELicense** lov(std.cly* self)
   {
      FNELicense** result = (FNELicense**)((nint)self + 8);
      return result;
   }
   internal static FNELicense** nti(std.cly* self)
   {
      FNELicense** result = (FNELicense**)((nint)self + 8);
      return result;
   }
   /// <summary>
   /// Reinterprets the start of the object as a std.clz with no offset and no copy; ntg does the
   /// same for a std.cmb.
   /// </summary>
   internal static std.clz* nte(std.cly* self)
   {
      std.clz* result = (std.clz*)self;
      return result;
   }
   /// <summary>
   /// Has an empty body, so the object is left untouched; lox, lpb, lpo, lpp and lpv are empty in
   /// the same way.
   /// </summary>
   internal static void low(std.cly* self, std.cly* _Right)
   {}
   internal static void lox(std.cly* self)
   {}
   /// <summary>
   /// Passes the range, the destination and the object itself, as the std.cma argument, on to lps;
   /// the tag parameter only selects this overload.
   /// </summary>
   internal static void loz(std.clv* self, FNELicense* _First, FNELicense* _Last, FNELicense* _Dest, std.oi tag)
   {
      lps(_First, _Last, _Dest, (std.cma*)self);
      return;
   }
   /// <summary>
   /// Counts the 88-byte record slots between the pointer at offset 0 and the one at offset 8. For
   /// example, 264 bytes between them gives 3. The append position used by lpg and lnq is at offset
   /// 4, not offset 8.
   /// </summary>
   internal static uint lpa(std.clv* self)
   {
      uint result = (uint)(((*(int*)((nint)self + 8) - *(int*)self) / 88));
      return result;
   }
   internal static std.clz* ntg(std.cmb* self)
   {
      std.clz* result = (std.clz*)self;
      return result;
   }
   internal static void lpb()
   {}
   /// <summary>
   /// Equality with the operands swapped: the C string on the left and the std.dy on the right are
   /// passed to iol in reverse order.
   /// </summary>
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static bool hxb(sbyte* _Left, std.dy* _Right)
   {
      bool result = iol(_Right, _Left);
      return result;
   }
   /// <summary>
   /// Returns its argument unchanged, with no copy; lpd, lpf, lph, lpk, lpl, lpm, lpw, lpx, lpz,
   /// lqg, lqr, lqw and lrr do the same for their own pointer types.
   /// </summary>
   internal static std.clz* lpc(std.clz* _Val)
   {
      std.clz* result = _Val;
      return result;
   }
   internal static std.clv* lpd(std.clv* _Val)
   {
      std.clv* result = _Val;
      return result;
   }
   /// <summary>
   /// Builds a forward_iterator_tag value only so that the tag-typed lpy overload is chosen.
   /// </summary>
   internal static void lpe(std.clv* self, FNELicense* _First, FNELicense* _Last)
   {
      std.forward_iterator_tag tag = default(std.forward_iterator_tag);
      lpy(self, _First, _Last, tag);
      return;
   }
   internal static FNELicense* lpf(FNELicense* _Arg)
   {
      FNELicense* result = _Arg;
      return result;
   }
   /// <summary>
   /// Appends one record at the position stored at offset 4 by copying *_Val with lla, then moves
   /// that position forward 88 bytes. Capacity is not checked here, so a free slot must already
   /// exist.
   /// </summary>
   internal static void lpg(std.clv* self, FNELicense* _Val)
   {
      FNELicense* slot;
      FNELicense* last = *(FNELicense**)((nint)self + 4);
      slot = last;
      bool constructed = false;
      // If lla throws, the finally block passes the slot to delete before the exception continues.
      // The append position grows only after the try block has finished, so a failed copy leaves
      // the count unchanged.
      try
      {
         FNELicense* created = lla(slot, _Val);
         constructed = true;
      }
      finally
      {
         if (!constructed)
         {
            delete((void*)slot, (void*)last);
         }
      }
      *(int*)((nint)self + 4) = *(int*)((nint)self + 4) + 88;
   }
   internal static FNELicense* lph(FNELicense* _Ptr)
   {
      FNELicense* result = _Ptr;
      return result;
   }
   /// <summary>
   /// Copies *_Val into the slot at _Ptr with the same cleanup on failure as lpg, but moves no
   /// position; the allocator argument is unused. lqv is identical.
   /// </summary>
   internal static void lpi(std.cma* allocator, FNELicense* _Ptr, FNELicense* _Val)
   {
      FNELicense* slot = _Ptr;
      bool constructed = false;
      try
      {
         FNELicense* created = lla(slot, _Val);
         constructed = true;
      }
      finally
      {
         if (!constructed)
         {
            delete((void*)slot, (void*)_Ptr);
         }
      }
      return;
   }
   internal static std.clv* lpk(std.clv* _Val)
   {
      std.clv* result = _Val;
      return result;
   }
   internal static std.clv* lpl(std.clv* _Arg)
   {
      std.clv* result = _Arg;
      return result;
   }
   internal static std.cma* lpm(std.cma* _Arg)
   {
      std.cma* result = _Arg;
      return result;
   }
   /// <summary>
   /// Zeroes the three 4-byte pointer fields, which leaves an empty record sequence; the allocator
   /// argument is ignored. lpq, lpu and lqa do the same.
   /// </summary>
   internal static std.cly* lpn(std.cly* self, std.cma* _Al)
   {
      *(int*)self = 0;
      *(int*)((nint)self + 4) = 0;
      *(int*)((nint)self + 8) = 0;
      return self;
   }
   internal static void lpo(std.cma* _Left, std.cma* _Right)
   {}
   internal static void lpp(std.cma* _Left, std.cma* _Right)
   {}
   internal static std.cmb* lpq(std.cmb* self, std._Zero_then_variadic_args_t tag)
   {
      *(int*)self = 0;
      *(int*)((nint)self + 4) = 0;
      *(int*)((nint)self + 8) = 0;
      return self;
   }
   internal static std.clz* lpu(std.clz* self)
   {
      *(int*)self = 0;
      *(int*)((nint)self + 4) = 0;
      *(int*)((nint)self + 8) = 0;
      return self;
   }
   internal static void lpv(std.clv* self, FNELicense* first, FNELicense* last)
   {}
   internal static std.cma* lpw(std.cma* self)
   {
      return self;
   }
   internal static FNELicense* lpx(FNELicense* _Src)
   {
      FNELicense* result = _Src;
      return result;
   }
   internal static std.cma* lpz(std.cma* _Arg)
   {
      std.cma* result = _Arg;
      return result;
   }
   internal static std.cmb* lqa(std.cmb* self, std._One_then_variadic_args_t tag, std.cma* _Val1)
   {
      *(int*)self = 0;
      *(int*)((nint)self + 4) = 0;
      *(int*)((nint)self + 8) = 0;
      return self;
   }
   internal static void lpo(std.cma* _Left, std.cma* _Right, std.oi tag)
   {}
   internal static void lpp(std.cma* left, std.cma* right, std.rr tag)
   {}
   /// <summary>
   /// Stores _Val through _Dest and returns _Dest, so calls can be chained.
   /// </summary>
   internal static FNELicense** lqe(FNELicense** _Dest, FNELicense* _Val)
   {
      *_Dest = _Val;
      FNELicense** result = _Dest;
      return result;
   }
   internal static FNELicense* lqg(FNELicense* _Arg)
   {
      FNELicense* result = _Arg;
      return result;
   }
   /// <summary>
   /// Distance in records: the byte difference divided by 88, with truncation. For example, _First
   /// at 0x1000 and _Last at 0x1108 (264 bytes) gives 3. lqm computes the same thing for its tag
   /// overload.
   /// </summary>
   internal static int lqh(FNELicense* _First, FNELicense* _Last)
   {
      int result = (int)((((nint)_Last - (nint)_First) / 88));
      return result;
   }
   /// <summary>
   /// Copies the range into _Dest through lqn, using the object as the allocator argument, and
   /// returns lqn's result.
   /// </summary>
   internal static FNELicense* lqi(std.clv* self, FNELicense* _First, FNELicense* _Last, FNELicense* _Dest)
   {
      FNELicense* result = lqn(_First, _Last, _Dest, (std.cma*)self);
      return result;
   }
   /// <summary>
   /// Moves the pointer by _Off records; a negative _Off moves it back. For example, _Off = 2 moves
   /// it 176 bytes.
   /// </summary>
   internal static FNELicense* lqj(FNELicense* _First, int _Off)
   {
      _First = (FNELicense*)((nint)_First + ((nint)_Off * 88));
      FNELicense* result = _First;
      return result;
   }
   /// <summary>
   /// Hands the slot and the value to ntj; the allocator argument is unused.
   /// </summary>
   internal static void lql(std.cma* allocator, FNELicense* _Ptr, FNELicense* _Val)
   {
      ntj(_Ptr, _Val);
      return;
   }
   internal static int lqm(FNELicense* _First, FNELicense* _Last, std.random_access_iterator_tag tag)
   {
      int result = (int)((((nint)_Last - (nint)_First) / 88));
      return result;
   }
   /// <summary>
   /// Adds _Off * 88 to the pointer held at _Where, treating it as a 4-byte int; lqu does the same
   /// for its tag overload.
   /// </summary>
   internal static void lqo(FNELicense** _Where, int _Off)
   {
      *(int*)_Where = *(int*)_Where + _Off * 88;
      return;
   }
   /// <summary>
   /// Copies record by record with lqs, moving source and destination 88 bytes each step. It
   /// returns the slot after the last one written; for an empty range, _Dest comes back unchanged.
   /// </summary>
   internal static FNELicense* lqq(FNELicense* _First, FNELicense* _Last, FNELicense* _Dest, std._General_ptr_iterator_tag tag)
   {
      while ((nint)_First != (nint)_Last)
      {
         lqs(_Dest, _First);
         _Dest = (FNELicense*)((nint)_Dest + 88);
         _First = (FNELicense*)((nint)_First + 88);
      }
      FNELicense* result = _Dest;
      return result;
   }
   internal static FNELicense* lqr(FNELicense* _Arg)
   {
      FNELicense* result = _Arg;
      return result;
   }
   internal static void lqu(FNELicense** _Where, int _Off, std.random_access_iterator_tag tag)
   {
      *(int*)_Where = *(int*)_Where + _Off * 88;
      return;
   }
   internal static void lqv(std.cma* allocator, FNELicense* _Ptr, FNELicense* _Val)
   {
      FNELicense* slot = _Ptr;
      bool constructed = false;
      try
      {
         FNELicense* created = lla(slot, _Val);
         constructed = true;
      }
      finally
      {
         if (!constructed)
         {
            delete((void*)slot, (void*)_Ptr);
         }
      }
      return;
   }
   internal static FNELicense* lqw(FNELicense* _Arg)
   {
      FNELicense* result = _Arg;
      return result;
   }
   /// <summary>
   /// Looks for the first byte equal to *_Ch within _Count bytes and returns null if there is none.
   /// </summary>
   internal static sbyte* lqx(sbyte* _First, uint _Count, sbyte* _Ch)
   {
      sbyte* result = (sbyte*)memchr(_First, *_Ch, _Count);
      return result;
   }
   /// <summary>
   /// The std.dy string that sits 24 bytes into an FNELicense.
   /// </summary>
   internal static std.dy* lqy(FNELicense* self)
   {
      std.dy* result = (std.dy*)((nint)self + 24);
      return result;
   }
   /// <summary>
   /// True when the flag byte at offset 48 of the record is nonzero.
   /// </summary>
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static bool lqz(FNELicense* self)
   {
      bool result = ((*(byte*)((nint)self + 48)) != 0);
      return result;
   }
   /// <summary>
   /// Turns the path into a managed string with GetString and opens it with ShowWebPage, passing
   /// false as the second argument.
   /// </summary>
   internal static void lrk(FNEActivationHelperWin* self, std.dy* helpFilePath)
   {
      ShowWebPage(GetString(helpFilePath), false);
      return;
   }
   /// <summary>
   /// Writes the append position (offset 4) into _Result; lnr writes the start pointer (offset 0).
   /// Together they give the end and begin bounds of the stored records.
   /// </summary>
   internal static std.clw* lnq(std.clv* self, std.clw* _Result)
   {
      std.clw* result;
      FNELicense* last = *(FNELicense**)((nint)self + 4);
      *(FNELicense**)_Result = last;
      result = _Result;
      return result;
   }
   internal static std.clw* lnr(std.clv* self, std.clw* _Result)
   {
      std.clw* result;
      FNELicense* first = *(FNELicense**)self;
      *(FNELicense**)_Result = first;
      result = _Result;
      return result;
   }
   /// <summary>
   /// Finds the C string _Ptr in this std.dy, starting at _Off. The length is at +16 and the
   /// capacity at +20. A capacity of 16 or more means the characters are on the heap behind the
   /// pointer at offset 0; otherwise they sit inline from offset 0. The result is lrs's index, or
   /// uint.MaxValue.
   /// </summary>
   internal static uint lrl(std.dy* self, sbyte* _Ptr, uint _Off)
   {
      std.lz* data = (std.lz*)self;
      sbyte* chars;
      uint result;
      uint needleLength = strlen(_Ptr);
      chars = (sbyte*)data;
      int isLarge;
      if (16u <= (uint)(*(int*)((nint)data + 20)))
      {
         isLarge = 1;
      }
      else
      {
         isLarge = 0;
      }
      if (((byte)(isLarge)) != 0)
      {
         chars = *(sbyte**)data;
      }
      result = lrs(chars, (uint)(*(int*)((nint)data + 16)), _Off, _Ptr, needleLength);
      return result;
   }
   /// <summary>
   /// Measures _Ptr with strlen and calls the three-argument lrm with that length.
   /// </summary>
   internal static std.dy* lrm(std.dy* self, sbyte* _Ptr)
   {
      std.dy* result;
      uint length = strlen(_Ptr);
      result = lrm(self, _Ptr, length);
      return result;
   }
   /// <summary>
   /// Takes the characters of _Right using the same inline-or-heap rule and passes the stored
   /// length from +16, so embedded zero bytes are compared too.
   /// </summary>
   internal static std.dy* lrm(std.dy* self, std.dy* _Right)
   {
      std.lz* data = (std.lz*)_Right;
      sbyte* chars = (sbyte*)data;
      int isLarge;
      if (16u <= (uint)(*(int*)((nint)data + 20)))
      {
         isLarge = 1;
      }
      else
      {
         isLarge = 0;
      }
      if (((byte)(isLarge)) != 0)
      {
         chars = *(sbyte**)data;
      }
      std.dy* result = lrm(self, chars, (uint)(*(int*)((nint)data + 16)));
      return result;
   }
   /// <summary>
   /// Both kgv overloads forward to the lrm overload with the matching argument type and return its
   /// result.
   /// </summary>
   internal static std.dy* kgv(std.dy* self, sbyte* _Right)
   {
      std.dy* result;
      uint length = strlen(_Right);
      result = lrm(self, _Right, length);
      return result;
   }
   internal static std.dy* kgv(std.dy* self, std.dy* _Right)
   {
      std.dy* result = lrm(self, _Right);
      return result;
   }
   /// <summary>
   /// Moves a heap-held string back into the inline buffer. It copies length + 1 bytes, including
   /// the terminator, frees the heap block of capacity + 1 bytes and sets the capacity to 15 so the
   /// inline rule applies again. The length must be 15 or less, or the copy runs past the 16 inline
   /// bytes.
   /// </summary>
   internal static void lrn(std.dy* self)
   {
      std.lz* data = (std.lz*)self;
      // The heap pointer has to be saved first, because the memcpy into offset 0 overwrites the
      // field that holds it.
      sbyte* heapPtr = *(sbyte**)data;
      uint capacityBytes;
      uint copyBytes;
      copyBytes = (uint)((*(int*)((nint)data + 16) + 1));
      memcpy(data, heapPtr, copyBytes);
      capacityBytes = (uint)((*(int*)((nint)data + 20) + 1));
      kkm(heapPtr, capacityBytes, 1u);
      *(int*)((nint)data + 20) = 15;
      return;
   }
   /// <summary>
   /// Writes the old contents, then the appended bytes, then a zero terminator. For example, old
   /// "ab" (size 2) plus "cd" (count 2) gives a, b, c, d and a 0 at index 4.
   /// </summary>
   internal static void lro(std.z.__l2.rm* self, sbyte* _New_ptr, sbyte* _Old_ptr, uint _Old_size, sbyte* _Ptr, uint _Count)
   {
      memcpy(_New_ptr, _Old_ptr, _Old_size);
      memcpy((void*)((nint)_New_ptr + (int)_Old_size), _Ptr, _Count);
      *(sbyte*)((nint)_New_ptr + (int)(_Old_size + _Count)) = 0;
      return;
   }
   /// <summary>
   /// Inequality: the negation of iol.
   /// </summary>
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static bool lrq(std.dy* _Left, std.dy* _Right)
   {
      int notEqual;
      if (!iol(_Left, _Right))
      {
         notEqual = 1;
      }
      else
      {
         notEqual = 0;
      }
      bool result = (notEqual != 0);
      return result;
   }
   internal static std.clz* lrr(std.clz* _Val)
   {
      std.clz* result = _Val;
      return result;
   }
   /// <summary>
   /// Substring search that returns the index of the first match at or after _Start_at, or
   /// uint.MaxValue if there is none. An empty needle returns _Start_at when it is in range.
   /// </summary>
   internal static uint lrs(sbyte* _Haystack, uint _Hay_size, uint _Start_at, sbyte* _Needle, uint _Needle_size)
   {
      sbyte* match;
      uint result;
      // Testing _Needle_size > _Hay_size first keeps _Hay_size - _Needle_size from wrapping below
      // zero in the second test.
      if (_Needle_size > _Hay_size || _Start_at > (_Hay_size - _Needle_size))
      {
         result = uint.MaxValue;
      }
      else if (_Needle_size == 0)
      {
         result = _Start_at;
      }
      else
      {
         // searchEnd is one past the last position where a full needle still fits, so memcmp never
         // reads beyond the haystack.
         sbyte* searchEnd = (sbyte*)((nint)_Haystack + (int)((_Hay_size - _Needle_size) + 1));
         match = (sbyte*)((nint)_Haystack + (int)_Start_at);
         while (true)
         {
            // Jumps to the next byte equal to the needle's first character, then checks the whole
            // needle. For example, haystack "abcabd", needle "abd", start 0: 'a' at 0 fails on
            // "abc"; the search from 1 finds 'a' at 3 and matches, giving 3.
            match = (sbyte*)memchr((void*)match, *_Needle, (uint)((nint)searchEnd - (nint)match));
            if (null == match)
            {
               result = uint.MaxValue;
               break;
            }
            if (0 == memcmp((void*)match, (void*)_Needle, _Needle_size))
            {
               result = (uint)((nint)match - (nint)_Haystack);
               break;
            }
            // On a partial match, the search restarts one byte further on, so overlapping
            // candidates are not skipped.
            match = (sbyte*)((nint)match + 1);
         }
      }
      return result;
   }
   /// <summary>
   /// Grows the string and appends appendCount bytes from appendPtr. The _Fn argument is not
   /// called; the body does the same copying as lro.
   /// </summary>
   internal static std.dy* lrt(std.dy* self, uint _Size_increase, std.z.__l2.rm _Fn, sbyte* appendPtr, uint appendCount)
   {
      uint oldSize;
      std.lz* data = (std.lz*)self;
      oldSize = (uint)(*(int*)((nint)data + 16));
      // When kkc minus the current length is smaller than _Size_increase, kju is called before any
      // field changes.
      if ((kkc(self) - oldSize) < _Size_increase)
      {
         kju();
      }
      sbyte* newBuffer;
      sbyte* allocated;
      sbyte* oldPtr;
      uint newCapacity;
      uint oldCapacity;
      uint newSize = oldSize + _Size_increase;
      // The old capacity is read before +20 is overwritten, because it decides below whether the
      // old characters are on the heap and how large a block to free.
      oldCapacity = (uint)(*(int*)((nint)data + 20));
      newCapacity = kke(self, newSize);
      std.dy* result;
      sbyte smallTerminator;
      sbyte largeTerminator;
      // Allocates newCapacity + 1 bytes so the terminator fits; the capacity comes from kke for
      // the new length.
      allocated = (sbyte*)kkf((newCapacity + 1u), 1u, true);
      *(int*)((nint)data + 16) = (int)newSize;
      *(int*)((nint)data + 20) = (int)newCapacity;
      newBuffer = allocated;
      // Heap case: copy the old bytes, append, terminate, free the old block of oldCapacity + 1
      // bytes, then store the new pointer.
      if (16u <= oldCapacity)
      {
         oldPtr = *(sbyte**)data;
         memcpy((void*)newBuffer, oldPtr, oldSize);
         memcpy((void*)((nint)newBuffer + (int)oldSize), appendPtr, appendCount);
         largeTerminator = 0;
         *(sbyte*)((nint)newBuffer + (int)(oldSize + appendCount)) = largeTerminator;
         kkm(oldPtr, (oldCapacity + 1u), 1u);
         *(sbyte**)data = allocated;
      }
      else
      {
         // Inline case: the characters are read from offset 0 before the new pointer is written
         // over those same bytes. Nothing is freed. For example, a 10-byte string with capacity 15
         // plus 8 more bytes takes this branch.
         memcpy((void*)newBuffer, data, oldSize);
         memcpy((void*)((nint)newBuffer + (int)oldSize), appendPtr, appendCount);
         smallTerminator = 0;
         *(sbyte*)((nint)newBuffer + (int)(oldSize + appendCount)) = smallTerminator;
         *(sbyte**)data = allocated;
      }
      result = self;
      return result;
   }
   /// <summary>
   /// Copies the old contents and their terminator (size + 1 bytes) into the new buffer.
   /// </summary>
   internal static void lrv(std.ap.__l11.clu* self, sbyte* _New_ptr, sbyte* _Old_ptr, uint _Old_size)
   {
      memcpy((void*)_New_ptr, (void*)_Old_ptr, (_Old_size + 1u));
      return;
   }
   /// <summary>
   /// Same growth as lrt without appending. The old bytes and terminator are copied, but the length
   /// at +16 already counts the _Size_increase new bytes, which are left for the caller to fill.
   /// </summary>
   internal static std.dy* lrw(std.dy* self, uint _Size_increase, std.ap.__l11.clu _Fn)
   {
      std.lz* data = (std.lz*)self;
      uint oldSize = (uint)(*(int*)((nint)data + 16));
      if ((kkc(self) - oldSize) < _Size_increase)
      {
         kju();
      }
      sbyte* allocated;
      sbyte* oldPtr;
      sbyte* newBuffer;
      uint newCapacity;
      uint oldCapacity;
      uint newSize = oldSize + _Size_increase;
      oldCapacity = (uint)(*(int*)((nint)data + 20));
      newCapacity = kke(self, newSize);
      std.dy* result;
      allocated = (sbyte*)kkf((newCapacity + 1u), 1u, true);
      *(int*)((nint)data + 16) = (int)newSize;
      *(int*)((nint)data + 20) = (int)newCapacity;
      newBuffer = allocated;
      if (16u <= oldCapacity)
      {
         oldPtr = *(sbyte**)data;
         memcpy((void*)newBuffer, oldPtr, (oldSize + 1u));
         kkm(oldPtr, (oldCapacity + 1u), 1u);
         *(sbyte**)data = allocated;
      }
      else
      {
         memcpy((void*)newBuffer, data, (oldSize + 1u));
         *(sbyte**)data = allocated;
      }
      result = self;
      return result;
   }
   /// <summary>
   /// Calls the ANSI CopyFileA. A nonzero bFailIfExists makes it fail when the target exists, and a
   /// nonzero result means the copy succeeded.
   /// </summary>
   internal static int CopyFile(sbyte* lpExistingFileName, sbyte* lpNewFileName, int bFailIfExists)
   {
      int result = CopyFileA(lpExistingFileName, lpNewFileName, bFailIfExists);
      return result;
   }
   /// <summary>
   /// Number of wide characters before the terminating zero.
   /// </summary>
   internal static uint lrx(char* _First)
   {
      uint result = wcslen(_First);
      return result;
   }
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static bool lry(sbyte* _Left, sbyte* _Right)
   {
      int equal;
      if (*_Left == *_Right)
      {
         equal = 1;
      }
      else
      {
         equal = 0;
      }
      bool result = (equal != 0);
      return result;
   }
   /// <summary>
   /// Keeps only the low byte of *_Meta; for example, 0x141 becomes 0x41.
   /// </summary>
   internal static sbyte lrz(int* _Meta)
   {
      sbyte result = (sbyte)(*_Meta);
      return result;
   }
   /// <summary>
   /// The byte cast zero-extends, so a character stored as -1 gives 255 and can never be mistaken
   /// for the -1 end marker.
   /// </summary>
   internal static int lsa(sbyte* _Ch)
   {
      int result = (byte)(*_Ch);
      return result;
   }
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static bool lsb(int* _Left, int* _Right)
   {
      int equal;
      if (*_Left == *_Right)
      {
         equal = 1;
      }
      else
      {
         equal = 0;
      }
      bool result = (equal != 0);
      return result;
   }
   /// <summary>
   /// Returns *_Meta unchanged unless it is -1, the end marker. Because eof is fixed at -1, the
   /// inner test is false and -1 maps to 0. For example, 65 gives 65 and -1 gives 0.
   /// </summary>
   internal static int lsc(int* _Meta)
   {
      int eof = -1;
      int value;
      if (*_Meta != -1)
      {
         value = *_Meta;
      }
      else
      {
         int notEof;
         if (eof == 0)
         {
            notEof = 1;
         }
         else
         {
            notEof = 0;
         }
         value = notEof;
      }
      int result = value;
      return result;
   }
   /// <summary>
   /// The -1 end marker that lvr and lvs also return.
   /// </summary>
   internal static int lsd()
   {
      int result = -1;
      return result;
   }
   /// <summary>
   /// Fills a ProgInfo: product at offset 0, level at 4, version at 8, verRegCodeCom at 12, verBug
   /// at 16 and verBuild at 20. The getters below read those offsets; only product and level have
   /// setters.
   /// </summary>
   internal static ProgInfo* lse(ProgInfo* self, ProdCode prodCode, LevCode lev, OfficeVer ver, OfficeVer verRegCodeCom, int verBug, int verBuild)
   {
      *(int*)(self) = (int)prodCode;
      *(int*)((nint)self + 4) = (int)lev;
      *(int*)((nint)self + 8) = (int)ver;
      *(int*)((nint)self + 12) = (int)verRegCodeCom;
      *(int*)((nint)self + 16) = verBug;
      *(int*)((nint)self + 20) = verBuild;
      return self;
   }
   internal static ProdCode lsf(ProgInfo* self)
   {
      ProdCode result = (ProdCode)(*(int*)(self));
      return result;
   }
   internal static void lsg(ProgInfo* self, ProdCode p)
   {
      *(int*)(self) = (int)p;
      return;
   }
   internal static LevCode lsh(ProgInfo* self)
   {
      LevCode result = (LevCode)(*(int*)((nint)self + 4));
      return result;
   }
   internal static void lsi(ProgInfo* self, LevCode l)
   {
      *(int*)((nint)self + 4) = (int)l;
      return;
   }
   internal static OfficeVer lsj(ProgInfo* self)
   {
      OfficeVer result = (OfficeVer)(*(int*)((nint)self + 8));
      return result;
   }
   internal static OfficeVer lsk(ProgInfo* self)
   {
      OfficeVer result = (OfficeVer)(*(int*)((nint)self + 12));
      return result;
   }
   internal static int lsl(ProgInfo* self)
   {
      int result = *(int*)((nint)self + 16);
      return result;
   }
   internal static int lsm(ProgInfo* self)
   {
      int result = *(int*)((nint)self + 20);
      return result;
   }
   /// <summary>
   /// A UserInfo holds std.dy strings every 24 bytes (offsets 0, 24, 48, 72, as lsz copies them),
   /// each with its length at +16. This returns false only when the strings at 0, 24 and 72 are all
   /// empty; the string at 48 is not checked.
   /// </summary>
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static bool lso(UserInfo* self)
   {
      int firstEmpty;
      if (*(int*)((nint)self + 16) == 0)
      {
         firstEmpty = 1;
      }
      else
      {
         firstEmpty = 0;
      }
      int hasData = 1;
      if (((byte)(firstEmpty)) != 0)
      {
         int secondEmpty;
         if (*(int*)((nint)self + 24 + 16) == 0)
         {
            secondEmpty = 1;
         }
         else
         {
            secondEmpty = 0;
         }
         if (((byte)(secondEmpty)) != 0)
         {
            int fourthEmpty;
            if (*(int*)((nint)self + 72 + 16) == 0)
            {
               fourthEmpty = 1;
            }
            else
            {
               fourthEmpty = 0;
            }
            if (((byte)(fourthEmpty)) != 0)
            {
               hasData = 0;
            }
         }
      }
      bool result = (hasData != 0);
      return result;
   }
   /// <summary>
   /// Inequality: the negation of mjc.
   /// </summary>
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static bool lsq(ActivationRegEntry* self, ActivationRegEntry* rhs)
   {
      int notEqual;
      if (!mjc(self, rhs))
      {
         notEqual = 1;
      }
      else
      {
         notEqual = 0;
      }
      bool result = (notEqual != 0);
      return result;
   }
   /// <summary>
   /// Flag byte at offset 152 of the entry; lss and lst read offsets 153 and 154 the same way.
   /// </summary>
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static bool lsr(ActivationRegEntry* self)
   {
      bool result = ((*(byte*)((nint)self + 152)) != 0);
      return result;
   }
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static bool lss(ActivationRegEntry* self)
   {
      bool result = ((*(byte*)((nint)self + 153)) != 0);
      return result;
   }
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static bool lst(ActivationRegEntry* self)
   {
      bool result = ((*(byte*)((nint)self + 154)) != 0);
      return result;
   }
   /// <summary>
   /// The UserInfo embedded 48 bytes into the entry.
   /// </summary>
   internal static UserInfo* lsu(ActivationRegEntry* self)
   {
      UserInfo* result = (UserInfo*)((nint)self + 48);
      return result;
   }
   /// <summary>
   /// True when the string at offset 24 of the entry has a stored length of zero.
   /// </summary>
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static bool lsv(ActivationRegEntry* self)
   {
      int isEmpty;
      if (*(int*)((nint)self + 24 + 16) == 0)
      {
         isEmpty = 1;
      }
      else
      {
         isEmpty = 0;
      }
      bool result = (isEmpty != 0);
      return result;
   }
   /// <summary>
   /// The 64-bit value stored at offset 144 of the entry.
   /// </summary>
   internal static long lsw(ActivationRegEntry* self)
   {
      long result = *(long*)((nint)self + 144);
      return result;
   }
   /// <summary>
   /// Assigns the four strings one by one with gku at offsets 0, 24, 48 and 72, then returns self
   /// so assignments can be chained.
   /// </summary>
   internal static UserInfo* lsz(UserInfo* self, UserInfo* _Right)
   {
      gku((std.dy*)self, (std.dy*)_Right);
      gku((std.dy*)((nint)self + 24), (std.dy*)((nint)_Right + 24));
      gku((std.dy*)((nint)self + 48), (std.dy*)((nint)_Right + 48));
      gku((std.dy*)((nint)self + 72), (std.dy*)((nint)_Right + 72));
      UserInfo* result = self;
      return result;
   }
   /// <summary>
   /// Ignores both arguments and returns true.
   /// </summary>
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static bool ltp(string url, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool initial)
   {
      bool result = true;
      return result;
   }
   /// <summary>
   /// Runs lvn and then myj on the sub-object that starts 80 bytes in, in that order.
   /// </summary>
   internal static void ltw(std.ep* self)
   {
      lvn((std.ep*)((nint)self + 80));
      myj((std.ld*)((nint)self + 80));
      return;
   }
   /// <summary>
   /// Returns false when luf gives anything other than -1. When luf gives -1 and no activation
   /// attempt is asked for, it returns true. Otherwise it returns true exactly when ltu returns
   /// false.
   /// </summary>
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static bool lud(ActivateCheck* self, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool showWarning, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool tryToActivate)
   {
      bool result;
      int activationFailed;
      if (luf(self, showWarning) != -1)
      {
         result = false;
      }
      else if (!tryToActivate)
      {
         result = true;
      }
      else
      {
         if (!ltu(self))
         {
            activationFailed = 1;
         }
         else
         {
            activationFailed = 0;
         }
         result = (activationFailed != 0);
      }
      return result;
   }
   /// <summary>
   /// The static fdv chooses the path: lui when it is set, luh otherwise.
   /// </summary>
   internal static ActivationReturnValue lug(ActivateCheck* self)
   {
      ActivationReturnValue result;
      if (fdv)
      {
         result = lui(self);
      }
      else
      {
         result = luh(self);
      }
      return result;
   }
   /// <summary>
   /// Reads the ProgInfo embedded at offset 96 (product +0, level +4, version +8, matching lse's
   /// layout) and passes it to the static luk overload. lul does the same for its overload.
   /// </summary>
   [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
   internal static bool luk(ActivateCheck* self, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool fastFNECheck)
   {
      bool result;
      LevCode level;
      OfficeVer version;
      ProdCode product = (ProdCode)(*(int*)((nint)self + 96));
      version = (OfficeVer)(*(int*)((nint)self + 96 + 8));
      level = (LevCode)(*(int*)((nint)self + 96 + 4));
      result = luk(level, version, product, fastFNECheck);
      return result;
   }
   internal static SKUActivated lul(ActivateCheck* self, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool fastFNECheck)
   {
      SKUActivated result;
      LevCode level;
      OfficeVer version;
      ProdCode product = (ProdCode)(*(int*)((nint)self + 96));
      version = (OfficeVer)(*(int*)((nint)self + 96 + 8));
      level = (LevCode)(*(int*)((nint)self + 96 + 4));
      result = lul(level, version, product, fastFNECheck);
      return result;
   }
   /// <summary>
   /// The product code from the embedded ProgInfo; luy returns its level the same way.
   /// </summary>
   internal static ProdCode luv(ActivateCheck* self)
   {
      ProdCode result;
      ProdCode product = (ProdCode)(*(int*)((nint)self + 96));
      result = product;
      return result;
   }
   internal static LevCode luy(ActivateCheck* self)
   {
      LevCode result;
      LevCode level = (LevCode)(*(int*)((nint)self + 96 + 4));
      result = level;
      return result;
   }
   /// <summary>
   /// Reads the raw character pointer held in the iterator; lvh does the same for std.kq.
   /// </summary>
   internal static sbyte* lvf(std.vc* nonExpandableStringValue)
   {
      sbyte* result = *(sbyte**)(nonExpandableStringValue);
      return result;
   }
   internal static sbyte* lvh(std.kq* nonExpandableStringValue)
   {
      sbyte* result = *(sbyte**)(nonExpandableStringValue);
      return result;
   }
   /// <summary>
   /// Appends the wide character with lwf and returns self so calls can be chained.
   /// </summary>
   internal static std.hb* lvi(std.hb* self, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)] char _Ch)
   {
      lwf(self, _Ch);
      std.hb* result = self;
      return result;
   }
   /// <summary>
   /// Pointer to the character at _Off, using the inline-or-heap rule. _Off is not checked against
   /// the length.
   /// </summary>
   internal static sbyte* lvj(std.dy* self, uint _Off)
   {
      std.lz* data = (std.lz*)self;
      sbyte* chars = (sbyte*)data;
      int isLarge;
      if (16u <= (uint)(*(int*)((nint)data + 20)))
      {
         isLarge = 1;
      }
      else
      {
         isLarge = 0;
      }
      if (((byte)(isLarge)) != 0)
      {
         chars = *(sbyte**)data;
      }
      sbyte* result = (sbyte*)((nint)chars + (int)_Off);
      return result;
   }
   /// <summary>
   /// End iterator: the character pointer plus the length at +16. The second overload builds a
   /// std.kq instead of a std.vc.
   /// </summary>
   internal static std.vc* lvk(std.dy* self, std.vc* _Result)
   {
      std.lz* data = (std.lz*)self;
      sbyte* chars = (sbyte*)data;
      int isLarge;
      if (16u <= (uint)(*(int*)((nint)data + 20)))
      {
         isLarge = 1;
      }
      else
      {
         isLarge = 0;
      }
      if (((byte)(isLarge)) != 0)
      {
         chars = *(sbyte**)data;
      }
      std.vc* result;
      sbyte* end = (sbyte*)((nint)chars + *(int*)((nint)data + 16));
      *(sbyte**)_Result = end;
      result = _Result;
      return result;
   }
   internal static std.kq* lvk(std.dy* self, std.kq* _Result)
   {
      std.lz* data = (std.lz*)self;
      sbyte* chars = (sbyte*)data;
      int isLarge;
      if (16u <= (uint)(*(int*)((nint)data + 20)))
      {
         isLarge = 1;
      }
      else
      {
         isLarge = 0;
      }
      if (((byte)(isLarge)) != 0)
      {
         chars = *(sbyte**)data;
      }
      std.kq* result;
      sbyte* end = (sbyte*)((nint)chars + *(int*)((nint)data + 16));
      *(sbyte**)_Result = end;
      result = _Result;
      return result;
   }
   /// <summary>
   /// Returns the byte at the current read position without advancing, zero-extended so it never
   /// equals -1. It returns -1 when there is no read position.
   /// </summary>
   internal static int lvr(std.ky* self)
   {
      int result;
      if (myu((std.ej*)self) == null)
      {
         result = -1;
      }
      else
      {
         sbyte* current;
         if ((nuint)(nint)myu((std.ej*)self) < (nuint)(nint)myr((std.ej*)self))
         {
            sbyte* next = myu((std.ej*)self);
            result = (byte)(*next);
         }
         else if (((*(int*)((nint)self + 60)) & 4) != 0 || mys((std.ej*)self) == null || ((nuint)(nint)mys((std.ej*)self) <= (nuint)(nint)myu((std.ej*)self) && !((uint)(*(int*)((nint)self + 56)) > (nuint)(nint)myu((std.ej*)self))))
         {
            result = -1;
         }
         else
         {
            // The pointer at +56 is raised to mys if it lags behind. The read window is then reset
            // by myp to end there, exposing bytes that have been written but not yet read.
            if ((uint)(*(int*)((nint)self + 56)) < (nuint)(nint)mys((std.ej*)self))
            {
               *(sbyte**)((nint)self + 56) = mys((std.ej*)self);
            }
            myp((std.ej*)self, myv((std.ej*)self), myu((std.ej*)self), *(int*)((nint)self + 56));
            current = myu((std.ej*)self);
            result = (byte)(*current);
         }
      }
      return result;
   }
   /// <summary>
   /// Steps the read position back one byte and returns _Meta, or 0 for -1 through the same mapping
   /// as lsc. A failed step-back returns -1.
   /// </summary>
   internal static int lvs(std.ky* self, int _Meta)
   {
      int eof = -1;
      int value;
      int result;
      bool putBack = false;
      // A step back needs a read position above the start returned by myv; otherwise nothing
      // moves.
      if (myu((std.ej*)self) != null && (nuint)(nint)myu((std.ej*)self) > (nuint)(nint)myv((std.ej*)self))
      {
         int isEof;
         if (-1 == _Meta)
         {
            isEof = 1;
         }
         else
         {
            isEof = 0;
         }
         if (((byte)(isEof)) != 0)
         {
            putBack = true;
         }
         else
         {
            sbyte* previous;
            sbyte ch = (sbyte)_Meta;
            previous = (sbyte*)((nint)myu((std.ej*)self) + -1);
            int matches;
            if (ch == *previous)
            {
               matches = 1;
            }
            else
            {
               matches = 0;
            }
            // A real character is put back when it equals the previous byte or when bit 2 of the
            // flags at +60 is clear. For example, previous 'x' and _Meta 'y' with bit 2 set gives
            // -1.
            if (((byte)(matches)) != 0 || 0 == (((*(int*)((nint)self + 60)) & 2)))
            {
               putBack = true;
            }
         }
      }
      if (putBack)
      {
         myq((std.ej*)self, -1);
         int metaIsEof;
         if (-1 == _Meta)
         {
            metaIsEof = 1;
         }
         else
         {
            metaIsEof = 0;
         }
         // Only a real character is written into the freed slot; -1 just moves the position.
         if (((byte)(metaIsEof)) == 0)
         {
            *myu((std.ej*)self) = (sbyte)(_Meta);
         }
         if (_Meta != -1)
         {
            value = _Meta;
         }
         else
         {
            int notEof;
            if (eof == 0)
            {
               notEof = 1;
            }
            else
            {
               notEof = 0;
            }
            value = notEof;
         }
         result = value;
      }
      else
      {
         result = -1;
      }
      return result;
   }
}
