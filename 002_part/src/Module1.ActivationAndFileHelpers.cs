unsafe partial class Module1
{
    /// <summary>
    /// Always returns the Name buffer: the switch key is fixed to ePart_NAME, so the other branches
    /// are never taken here. The pointer refers into the DosPath itself, so it stays valid only
    /// while that struct does.
    /// </summary>
    internal static sbyte* DosPath_GetName(DosPath* path)
    {
        sbyte* part;
        DosPath.Part which = DosPath.Part.ePart_NAME;
        switch (which)
        {
            case DosPath.Part.ePart_VOL:
                {
                    part = path->Vol;
                    break;
                }
            case DosPath.Part.ePart_PATH:
                {
                    part = path->Path;
                    break;
                }
            case DosPath.Part.ePart_EXT:
                {
                    part = path->Ext;
                    break;
                }
            case DosPath.Part.ePart_NAME:
                {
                    part = path->Name;
                    break;
                }
            default:
                {
                    part = path->RemoteHost;
                    break;
                }
        }
        sbyte* result = part;
        return result;
    }

    /// <summary>
    /// Returns a pointer into the struct's own buffer for the requested part. Any Part value not
    /// listed in the switch falls to the default and yields RemoteHost, so an out-of-range value
    /// still gets a valid buffer.
    /// </summary>
    internal static sbyte* DosPath_GetPart(DosPath* path, DosPath.Part which)
    {
        sbyte* part, result;
        DosPath.Part selected = which;
        switch (selected)
        {
            case DosPath.Part.ePart_VOL:
                {
                    part = path->Vol;
                    break;
                }
            case DosPath.Part.ePart_PATH:
                {
                    part = path->Path;
                    break;
                }
            case DosPath.Part.ePart_EXT:
                {
                    part = path->Ext;
                    break;
                }
            case DosPath.Part.ePart_NAME:
                {
                    part = path->Name;
                    break;
                }
            default:
                {
                    part = path->RemoteHost;
                    break;
                }
        }
        result = part;
        return result;
    }

    /// <summary>
    /// Reads only the first byte of the Ext buffer, so a path whose extension was cleared by
    /// DosPath_Clear or never set reports empty.
    /// </summary>
    internal static unsafe bool DosPath_IsExtEmpty(DosPath* path)
    {
        sbyte* part;
        DosPath.Part which = DosPath.Part.ePart_EXT;
        switch (which)
        {
            case DosPath.Part.ePart_VOL:
                {
                    part = path->Vol;
                    break;
                }
            case DosPath.Part.ePart_PATH:
                {
                    part = path->Path;
                    break;
                }
            case DosPath.Part.ePart_EXT:
                {
                    part = path->Ext;
                    break;
                }
            case DosPath.Part.ePart_NAME:
                {
                    part = path->Name;
                    break;
                }
            default:
                {
                    part = path->RemoteHost;
                    break;
                }
        }
        // True exactly when the extension's first character is the terminator, for example Ext =
        // "" gives true and Ext = "txt" gives false.
        bool result = ((int)(*part) == 0 ? 1 : 0) != 0;
        return result;
    }

    /// <summary>
    /// Forwards to naf with the EXT selector; the store itself happens there.
    /// </summary>
    internal static void DosPath_SetExt(DosPath* path, sbyte* s)
    {
        naf(path, DosPath.Part.ePart_EXT, s);
    }

    internal static void DosPath_SetName(DosPath* path, sbyte* s)
    {
        naf(path, DosPath.Part.ePart_NAME, s);
    }

    /// <summary>
    /// Only the first byte of each buffer is zeroed, which is enough to make every part an empty C
    /// string; the bytes after it keep their old contents. fDefaultMissingParts is left as it was.
    /// </summary>
    internal static unsafe void DosPath_Clear(DosPath* path)
    {
        path->RemoteHost[0] = 0;
        path->Path[0] = 0;
        path->Ext[0] = 0;
        path->Vol[0] = 0;
        path->Name[0] = 0;
    }

    /// <summary>
    /// The flag is kept as a signed byte in the struct; any nonzero value reads as true.
    /// </summary>
    internal static unsafe bool DosPath_GetDefaultMissingParts(DosPath* path)
    {
        bool result = path->fDefaultMissingParts != 0;
        return result;
    }

    internal static void DosPath_SetDefaultMissingParts(DosPath* path, bool fDefaultMissingParts)
    {
        path->fDefaultMissingParts = (sbyte)(fDefaultMissingParts ? 1 : 0);
    }

    /// <summary>
    /// Does the same lookup as DosPath_GetPart, with RemoteHost again as the default. Pair it with
    /// DosPath_GetPartSize to know how many bytes may be written.
    /// </summary>
    internal static unsafe sbyte* DosPath_GetPartBuffer(DosPath* path, DosPath.Part which)
    {
        sbyte* part;
        DosPath.Part selected = which;
        switch (selected)
        {
            case DosPath.Part.ePart_VOL:
                {
                    part = path->Vol;
                    break;
                }
            case DosPath.Part.ePart_PATH:
                {
                    part = path->Path;
                    break;
                }
            case DosPath.Part.ePart_EXT:
                {
                    part = path->Ext;
                    break;
                }
            case DosPath.Part.ePart_NAME:
                {
                    part = path->Name;
                    break;
                }
            default:
                {
                    part = path->RemoteHost;
                    break;
                }
        }
        return part;
    }

    /// <summary>
    /// Reports each part's buffer capacity in bytes, terminator included: Vol 3, Path, Ext and Name
    /// 256 each, and 260 for RemoteHost and any unlisted Part. These match the copy lengths in
    /// DosPath_Assign, so the two must be changed together.
    /// </summary>
    internal static unsafe uint DosPath_GetPartSize(DosPath* path, DosPath.Part which)
    {
        uint size;
        DosPath.Part selected = which;
        switch (selected)
        {
            case DosPath.Part.ePart_VOL:
                {
                    size = 3;
                    break;
                }
            case DosPath.Part.ePart_PATH:
                {
                    size = 256;
                    break;
                }
            case DosPath.Part.ePart_EXT:
                {
                    size = 256;
                    break;
                }
            case DosPath.Part.ePart_NAME:
                {
                    size = 256;
                    break;
                }
            default:
                {
                    size = 260;
                    break;
                }
        }
        return size;
    }

    /// <summary>
    /// Copies every buffer at full capacity rather than up to its terminator, so bytes past the end
    /// of each string are duplicated as well. The source and target must not overlap partially.
    /// Returns target so calls can be chained.
    /// </summary>
    internal static unsafe DosPath* DosPath_Assign(DosPath* target, DosPath* source)
    {
        target->fDefaultMissingParts = source->fDefaultMissingParts;
        for (uint i = 0; i < 260; i++)
        {
            target->RemoteHost[i] = source->RemoteHost[i];
        }
        for (uint i = 0; i < 3; i++)
        {
            target->Vol[i] = source->Vol[i];
        }
        for (uint i = 0; i < 256; i++)
        {
            target->Path[i] = source->Path[i];
        }
        for (uint i = 0; i < 256; i++)
        {
            target->Ext[i] = source->Ext[i];
        }
        for (uint i = 0; i < 256; i++)
        {
            target->Name[i] = source->Name[i];
        }
        DosPath* result = target;
        return result;
    }

    /// <summary>
    /// The flag is set before the clear; because DosPath_Clear leaves the flag alone, a fresh path
    /// ends with every part empty and default-missing-parts on.
    /// </summary>
    internal static unsafe void DosPath_Init(DosPath* path)
    {
        int defaultMissingParts = 1;
        path->fDefaultMissingParts = (sbyte)defaultMissingParts;
        DosPath_Clear(path);
    }

    /// <summary>
    /// Resets only the embedded dosPath, and its fDefaultMissingParts flag is not touched.
    /// </summary>
    internal static void Filename_Clear(Filename* file)
    {
        DosPath_Clear(&file->dosPath);
    }

    /// <summary>
    /// lzh is called on the helper before the embedded license is handed out. The returned pointer
    /// points into the helper, not to a copy.
    /// </summary>
    internal static unsafe FNELicense* FNEActivationHelper_GetLicense(FNEActivationHelperBase* helper)
    {
        lzh(helper);
        FNELicense* license = &helper->license;
        return license;
    }

    internal static unsafe int FNEActivationHelper_GetValidLicenseCount(FNEActivationHelperBase* helper)
    {
        lzh(helper);
        std.clv* licenses = &helper->validLicenses;
        // The element count comes from the byte distance between the vector's first and last
        // pointers divided by the 88-byte element stride. For example, a span of 264 bytes gives 3
        // licenses, and an empty vector, where the two pointers are equal, gives 0.
        int count = (int)(((byte*)licenses->_Mylast - (byte*)licenses->_Myfirst) / 88);
        return count;
    }

    internal static unsafe int FNEActivationHelper_GetInvalidLicenseCount(FNEActivationHelperBase* helper)
    {
        lzh(helper);
        std.clv* licenses = &helper->invalidLicenses;
        // Uses the same stride arithmetic as the valid count, applied to the separate
        // invalidLicenses vector.
        int count = (int)(((byte*)licenses->_Mylast - (byte*)licenses->_Myfirst) / 88);
        return count;
    }

    /// <summary>
    /// Tests the feature name against three feature strings in a fixed order, and the first match
    /// wins. The return codes are 1 for the ChemOffice professional feature, 2 for the ChemDraw
    /// professional feature and 4 for the ChemDraw prime feature. When nothing matches, the result
    /// is 0 and *prod and *lev are left unwritten, so callers must check the result before reading
    /// them.
    /// </summary>
    internal static unsafe int FeatureNameToProduct(std.dy* featureName, ProdCode* prod, LevCode* lev)
    {
        int result;
        sbyte* primeFeature, professionalFeature;
        sbyte* officeFeature = FNE_Feature_co_profe;
        if (iol(featureName, officeFeature))
        {
            *prod = ProdCode.kChemOfficeProfessional;
            *lev = LevCode.kProfessional;
            result = 1;
        }
        else
        {
            professionalFeature = FNE_Feature_cd_profe;
            if (iol(featureName, professionalFeature))
            {
                *prod = ProdCode.kChemDrawProfessional;
                *lev = LevCode.kProfessional;
                result = 2;
            }
            else
            {
                primeFeature = FNE_Feature_cd_prime;
                if (iol(featureName, primeFeature))
                {
                    *prod = ProdCode.kChemDraw;
                    *lev = LevCode.kPrime;
                    result = 4;
                }
                else
                {
                    result = 0;
                }
            }
        }
        return result;
    }

    internal static unsafe void FNEActivationHelper_SetURL(FNEActivationHelperBase* helper, std.dy* inURL)
    {
    }

    internal static unsafe bool FNEActivationHelper_IsValidLicense(FNEActivationHelperBase* helper, FNELicense* feature)
    {
        // The check is done only against validLicenses; invalidLicenses is not consulted.
        bool result = lzq(&helper->validLicenses, feature);
        return result;
    }

    internal static unsafe bool FNEActivationHelper_HasActivatedLicense(FNEActivationHelperBase* helper, std.clv* activatedLicenses, std.dy* featureName)
    {
        // The helper argument is not used; the lookup runs on the activatedLicenses vector passed
        // in.
        bool result = lzr(activatedLicenses, featureName);
        return result;
    }

    internal static unsafe void FileStream_Destroy(std.cor* stream)
    {
        // Both calls act on the sub-object that sits 104 bytes into the stream, first through the
        // std.cor view and then through the std.ld view. The order of the two calls is kept as
        // written.
        man((std.cor*)((byte*)stream + 104));
        myj((std.ld*)((byte*)stream + 104));
    }

    internal static unsafe std.clw* LicenseIterator_Init(std.clw* iterator)
    {
        // A null _Ptr marks an iterator that is not yet bound to any element.
        iterator->_Ptr = null;
        return iterator;
    }

    internal static unsafe std.clx* LicenseIterator_Increment(std.clx* iterator)
    {
        // Moves forward by one 88-byte FNELicense. There is no end check, so the caller must
        // compare against the vector's _Mylast before dereferencing.
        iterator->_Ptr = (FNELicense*)((byte*)iterator->_Ptr + 88);
        std.clx* result = iterator;
        return result;
    }

    internal static unsafe FNELicense* LicenseIterator_Deref(std.clx* iterator)
    {
        FNELicense* license = iterator->_Ptr;
        return license;
    }

    internal static unsafe FNELicense* LicenseVector_At(std.clv* licenses, uint _Pos)
    {
        // Addresses the element _Pos * 88 bytes past _Myfirst without a range check. _Pos must be
        // below the count computed from _Mylast - _Myfirst; for example, _Pos 2 lands at byte
        // offset 176.
        FNELicense* license = (FNELicense*)((byte*)licenses->_Myfirst + _Pos * 88);
        return license;
    }

    internal static unsafe bool LicenseVector_Empty(std.clv* licenses)
    {
        int empty;
        // A vector is empty exactly when its first and last pointers coincide, which also holds
        // when both are null.
        if (licenses->_Myfirst == licenses->_Mylast)
        {
            empty = 1;
        }
        else
        {
            empty = 0;
        }
        bool result = empty != 0;
        return result;
    }

    internal static unsafe bool InputFileStream_IsOpen(std.cor* stream)
    {
        int open;
        // A stream counts as open while its file buffer holds a non-null FILE pointer;
        // FileBuf_Close nulls that pointer through mbv.
        if (stream->_Filebuffer._Myfile != null)
        {
            open = 1;
        }
        else
        {
            open = 0;
        }
        bool result = open != 0;
        return result;
    }

    internal static unsafe bool FileStream_IsOpen(std.ey* stream)
    {
        int open;
        if (stream->_Filebuffer._Myfile != null)
        {
            open = 1;
        }
        else
        {
            open = 0;
        }
        bool result = open != 0;
        return result;
    }

    /// <summary>
    /// Returns the address of the embedded file buffer, so changes made through it act on the
    /// stream itself.
    /// </summary>
    internal static unsafe std.kw* FileStream_GetBuffer(std.ey* stream)
    {
        std.kw* buffer = &stream->_Filebuffer;
        return buffer;
    }

    /// <summary>
    /// The codecvt facet is taken from the locale. If mzk reports true for it, no converter is kept
    /// and _Cvt is nulled. Otherwise the facet is stored and mzu is run on the buffer.
    /// FileBuf_InitCvt follows the same rule.
    /// </summary>
    internal static unsafe void FileBuf_Imbue(std.kw* buffer, std.locale* _Loc)
    {
        std.kl* converter = mcg(_Loc);
        if (mzk((std.codecvt_base*)converter))
        {
            buffer->_Cvt = null;
        }
        else
        {
            buffer->_Cvt = converter;
            mzu((std.ej*)buffer);
        }
    }

    /// <summary>
    /// Returns null without touching anything when no file is attached. It also returns null when
    /// setvbuf fails, and in that case mbv does not run.
    /// </summary>
    internal static unsafe std.ej* FileBuf_SetBuffer(std.kw* buffer, sbyte* _Buffer, long _Count)
    {
        std.ej* result = null;
        if (buffer->_Myfile != null)
        {
            int mode;
            // A null buffer together with a zero count asks setvbuf for unbuffered mode (4). Any
            // other combination requests full buffering (0) using the caller's buffer and size.
            if (_Buffer == null && _Count == 0)
            {
                mode = 4;
            }
            else
            {
                mode = 0;
            }
            if (setvbuf(buffer->_Myfile, _Buffer, mode, (uint)_Count) == 0)
            {
                // After setvbuf succeeds, the buffer state is reinitialised with the open flag so
                // the stream buffer's pointers match the FILE again.
                mbv(buffer, buffer->_Myfile, std.kw._Initfl._Openfl);
                result = (std.ej*)buffer;
            }
        }
        return result;
    }

    /// <summary>
    /// Tries to push _Meta back, with -1 standing for end of file, in the following order. First it
    /// steps back within the current get area when there is a previous character and it equals
    /// _Meta, or when _Meta is -1. Otherwise it gives -1 if there is no file or _Meta is -1.
    /// Otherwise, when no converter is set, it tries ungetc on the FILE. As a last resort it stores
    /// the character in the one-byte _Back area.
    /// </summary>
    internal static unsafe int FileBuf_PutBackFail(std.kw* buffer, int _Meta)
    {
        int eof = -1;
        int result;
        sbyte* current = myu((std.ej*)buffer);
        // The previous byte is compared as an unsigned byte, so a stored byte 0xE9 matches a _Meta
        // value of 233 and not -23.
        if (current != null && myv((std.ej*)buffer) < current
            && (-1 == _Meta || (byte)(*(current - 1)) == _Meta))
        {
            mzs((std.ej*)buffer);
            if (_Meta != -1)
            {
                result = _Meta;
            }
            else
            {
                result = eof == 0 ? 1 : 0;
            }
        }
        else if (buffer->_Myfile == null || -1 == _Meta)
        {
            result = -1;
        }
        else if (buffer->_Cvt == null && ungetc((byte)(sbyte)_Meta, buffer->_Myfile) != -1)
        {
            result = _Meta;
        }
        else if (myu((std.ej*)buffer) != (&buffer->_Back[0]))
        {
            buffer->_Back[0] = (sbyte)_Meta;
            // FileBuf_SetBack saves the current get area before switching to _Back, so
            // FileBuf_ResetBack can restore it later.
            FileBuf_SetBack(buffer);
            result = _Meta;
        }
        else
        {
            result = -1;
        }
        return result;
    }

    /// <summary>
    /// Does nothing when no file is attached. Each FileBuf_Lock call on an open buffer must be
    /// matched by this call.
    /// </summary>
    internal static unsafe void FileBuf_Unlock(std.kw* buffer)
    {
        if (buffer->_Myfile != null)
        {
            _unlock_file(buffer->_Myfile);
        }
    }

    internal static unsafe void FileBuf_Lock(std.kw* buffer)
    {
        if (buffer->_Myfile != null)
        {
            _lock_file(buffer->_Myfile);
        }
    }

    internal static unsafe std.cma* Allocator_Copy(std.cma* allocator, std.cma* _Al)
    {
        // Hands back the allocator it was given; _Al is not read.
        std.cma* result = allocator;
        return result;
    }

    internal static unsafe std.kq* String_Begin(std.dy* str, std.kq* iterator)
    {
        std.lz* value = (std.lz*)str;
        sbyte* data = (sbyte*)value;
        int large;
        // Capacity _Myres of 16 or more means the characters live on the heap at _Bx._Ptr. Below
        // 16, they sit inline at the start of the string object itself, which is why data starts
        // as the object's address.
        if (16u <= (value->_Myres))
        {
            large = 1;
        }
        else
        {
            large = 0;
        }
        if (large != 0)
        {
            data = value->_Bx._Ptr;
        }
        iterator->_Ptr = data;
        std.kq* result = iterator;
        return result;
    }

    /// <summary>
    /// Writes _Count copies of _Ch and then a terminator at index _Count, so _New_ptr must hold at
    /// least _Count + 1 bytes. For example, _Count 3 with 'x' gives "xxx" followed by a zero byte.
    /// The fill argument is not used.
    /// </summary>
    internal static unsafe void FillWithChar(std.ad.__l2.rj* fill, sbyte* _New_ptr, uint _Count, sbyte _Ch)
    {
        memset((void*)_New_ptr, _Ch, _Count);
        sbyte terminator = 0;
        _New_ptr[_Count] = terminator;
    }

    /// <summary>
    /// Copies the old _Old_size bytes, appends _Count copies of _Ch, and then terminates. The
    /// destination needs _Old_size + _Count + 1 bytes, and the old and new buffers must not overlap
    /// because memcpy is used.
    /// </summary>
    internal static unsafe void CopyAndFill(std.w.__l2.rl* fill, sbyte* _New_ptr, sbyte* _Old_ptr, uint _Old_size, uint _Count, sbyte _Ch)
    {
        memcpy((void*)_New_ptr, (void*)_Old_ptr, _Old_size);
        memset((void*)(_New_ptr + _Old_size), _Ch, _Count);
        sbyte terminator = 0;
        _New_ptr[_Old_size + _Count] = terminator;
    }

    internal static unsafe void FileBuf_SetBack(std.kw* buffer)
    {
        // The original get-area position and end are saved only when the get area is not already
        // on _Back. A repeated call therefore does not overwrite the saved pointers with pointers
        // into _Back.
        if (myv((std.ej*)buffer) != (&buffer->_Back[0]))
        {
            buffer->_Backsavedst = myv((std.ej*)buffer);
            buffer->_Backsavedlimit = myr((std.ej*)buffer);
        }
        // The get area becomes the single byte _Back[0], with start and current at _Back[0] and
        // end at _Back[1], so exactly one character can be read from it.
        myp((std.ej*)buffer, &buffer->_Back[0], &buffer->_Back[0], &buffer->_Back[1]);
    }

    internal static unsafe void FileBuf_ResetBack(std.kw* buffer)
    {
        // Restores the saved get area only while reading from _Back. A call made at any other time
        // leaves the buffer unchanged.
        if (myv((std.ej*)buffer) == (&buffer->_Back[0]))
        {
            myp((std.ej*)buffer, buffer->_Backsavedst, buffer->_Backsavedst, buffer->_Backsavedlimit);
        }
    }

    internal static unsafe void FileBuf_InitCvt(std.kw* buffer, std.kl* _Newpcvt)
    {
        if (mzk((std.codecvt_base*)_Newpcvt))
        {
            buffer->_Cvt = null;
        }
        else
        {
            buffer->_Cvt = _Newpcvt;
            mzu((std.ej*)buffer);
        }
    }

    /// <summary>
    /// Returns the buffer on success. It returns null if no file was attached, if mbu reports
    /// false, or if fclose fails. fclose is still attempted after an mbu failure, so the FILE is
    /// closed either way.
    /// </summary>
    internal static unsafe std.kw* FileBuf_Close(std.kw* buffer)
    {
        std.kw* closed = buffer;
        if (buffer->_Myfile == null)
        {
            closed = null;
        }
        else
        {
            if (!mbu(buffer))
            {
                closed = null;
            }
            if (fclose(buffer->_Myfile) != 0)
            {
                closed = null;
            }
        }
        // Runs on every path, including when nothing was open, so the buffer always ends detached
        // with the close flag and later IsOpen checks report false.
        mbv(buffer, null, std.kw._Initfl._Closefl);
        std.kw* result = closed;
        return result;
    }

    internal static unsafe bool FileBuf_IsOpen(std.kw* buffer)
    {
        int open;
        if (buffer->_Myfile != null)
        {
            open = 1;
        }
        else
        {
            open = 0;
        }
        bool result = open != 0;
        return result;
    }

    internal static unsafe long FilePos_GetPosition(std.kx* position)
    {
        long result = position->_Streampos;
        return result;
    }

    internal static unsafe std.ei* Ostream_ApplyManipulator(std.ei* _Ostr)
    {
        mza(_Ostr);
        std.ei* result = _Ostr;
        return result;
    }

    internal static unsafe std.ei* Ostream_InsertBuffer(std.ei* _Ostr, std.kw** _Val)
    {
        std.ei* result = myg(_Ostr, *_Val);
        return result;
    }

    /// <summary>
    /// Replaces the string's contents with _New_size copies of ch in a newly allocated buffer. The
    /// allocation is newCapacity + 1 bytes, the extra byte holding the terminator.
    /// </summary>
    internal static unsafe std.dy* String_ReallocateAssignFill(std.dy* str, uint _New_size, std.ad.__l2.rj _Fn, sbyte ch)
    {
        // When the requested size exceeds the limit reported by kkc, kju is called before any
        // allocation or state change.
        if (_New_size > kkc(str))
        {
            kju();
        }
        std.lz* value = (std.lz*)str;
        sbyte* newBuffer, target;
        uint newCapacity;
        uint oldCapacity = value->_Myres;
        newCapacity = kke(str, _New_size);
        std.dy* result;
        sbyte* oldBuffer;
        sbyte terminator;
        newBuffer = (sbyte*)kkf(newCapacity + 1, 1, true);
        // Size and capacity are recorded before the old buffer is released; the old capacity was
        // captured earlier so the right block size can be freed.
        value->_Mysize = _New_size;
        value->_Myres = newCapacity;
        target = newBuffer;
        memset((void*)target, ch, _New_size);
        terminator = 0;
        target[_New_size] = terminator;
        // Only a heap buffer, meaning an old capacity of 16 or more, is freed, with its size given
        // as oldCapacity + 1. Inline storage belongs to the object itself, so it is simply
        // replaced by the new pointer.
        if (16u <= oldCapacity)
        {
            oldBuffer = value->_Bx._Ptr;
            kkm((void*)oldBuffer, oldCapacity + 1, 1);
            value->_Bx._Ptr = newBuffer;
        }
        else
        {
            value->_Bx._Ptr = newBuffer;
        }
        result = str;
        return result;
    }

    /// <summary>
    /// Grows the string by _Size_increase, copying the old characters and then appending count
    /// copies of ch before the terminator. For example, oldSize 5 and count 3 write ch at indices 5
    /// to 7 and the terminator at index 8.
    /// </summary>
    internal static unsafe std.dy* String_ReallocateGrowFill(std.dy* str, uint _Size_increase, std.w.__l2.rl _Fn, uint count, sbyte ch)
    {
        uint oldSize;
        std.lz* value = (std.lz*)str;
        oldSize = value->_Mysize;
        // Written as a subtraction so that the check cannot overflow. With a limit of 100 and
        // oldSize 98, a request to grow by 5 reaches kju, while a request to grow by 2 passes.
        if (kkc(str) - oldSize < _Size_increase)
        {
            kju();
        }
        sbyte* target, newBuffer, oldBuffer;
        uint newCapacity, oldCapacity;
        uint newSize = oldSize + _Size_increase;
        oldCapacity = value->_Myres;
        newCapacity = kke(str, newSize);
        std.dy* result;
        sbyte smallTerminator, largeTerminator;
        newBuffer = (sbyte*)kkf(newCapacity + 1, 1, true);
        value->_Mysize = newSize;
        value->_Myres = newCapacity;
        target = newBuffer;
        if (16u <= oldCapacity)
        {
            oldBuffer = value->_Bx._Ptr;
            memcpy((void*)target, (void*)oldBuffer, oldSize);
            memset((void*)(target + oldSize), ch, count);
            largeTerminator = 0;
            target[oldSize + count] = largeTerminator;
            kkm((void*)oldBuffer, oldCapacity + 1, 1);
            value->_Bx._Ptr = newBuffer;
        }
        else
        {
            // In the small case the old characters are read from inline storage at the object's
            // own address. This must happen before _Bx._Ptr is overwritten, because that field
            // shares the same storage.
            memcpy((void*)target, (void*)value, oldSize);
            memset((void*)(target + oldSize), ch, count);
            smallTerminator = 0;
            target[oldSize + count] = smallTerminator;
            value->_Bx._Ptr = newBuffer;
        }
        result = str;
        return result;
    }

    /// <summary>
    /// Copies each element in [_First, _Last) into consecutive destination slots through ntk,
    /// stepping both pointers by the 88-byte element size. Returns the position one past the last
    /// written slot, for example _Dest + 176 after two elements. An empty range returns _Dest
    /// unchanged.
    /// </summary>
    internal static unsafe FNELicense* CopyLicenses(FNELicense* _First, FNELicense* _Last, FNELicense* _Dest, std._General_ptr_iterator_tag tag)
    {
        while (_First != _Last)
        {
            ntk(_Dest, _First);
            _Dest = (FNELicense*)((byte*)_Dest + 88);
            _First = (FNELicense*)((byte*)_First + 88);
        }
        FNELicense* result = _Dest;
        return result;
    }

    /// <summary>
    /// Assigns the four user fields one by one through gku; the assignments do not depend on each
    /// other.
    /// </summary>
    internal static unsafe void UserInfo_Assign(UserInfo* target, UserInfo* rhs)
    {
        gku(&target->userName, &rhs->userName);
        gku(&target->userInstitution, &rhs->userInstitution);
        gku(&target->userAddress, &rhs->userAddress);
        gku(&target->userEmail, &rhs->userEmail);
    }

    /// <summary>
    /// Finds the character data with the same rule as String_Begin: heap pointer at a capacity of
    /// 16 or more, inline otherwise. It then builds a managed string from the null-terminated
    /// bytes, decoded with the system default ANSI code page.
    /// </summary>
    internal static unsafe string GetString(std.dy* str)
    {
        sbyte* data = (sbyte*)str;
        int large;
        if (16u <= (((std.lz*)str)->_Myres))
        {
            large = 1;
        }
        else
        {
            large = 0;
        }
        if (large != 0)
        {
            data = ((std.lz*)str)->_Bx._Ptr;
        }
        string result = new string(data);
        return result;
    }

    /// <summary>
    /// The wide variant uses 8 as the threshold because the same inline area holds half as many
    /// two-byte characters.
    /// </summary>
    internal static unsafe string wGetString(std.hb* str)
    {
        char* data = (char*)str;
        int large;
        if (8u <= (((std.lz*)str)->_Myres))
        {
            large = 1;
        }
        else
        {
            large = 0;
        }
        if (large != 0)
        {
            data = (char*)((std.lz*)str)->_Bx._Ptr;
        }
        string result = new string(data);
        return result;
    }

    /// <summary>
    /// Builds three pages in sequence. The fax page comes first, then the email page, then the main
    /// page from filename, which receives the file names of the first two pages. Each step runs
    /// only if the previous one returned a non-empty path, so any failure stops the chain and
    /// nothing is shown.
    /// </summary>
    internal static void CreateAndShowActivationHTMLPage(string filename, string name, string version, string serial, string company, string email, string actcode)
    {
        string mainPage, emailPage;
        string faxPage = null;
        emailPage = null;
        mainPage = null;
        faxPage = CreateModifiedActivationHTMLPage("registerproductfax.html", name, version, serial, company, email, "", "", actcode);
        if (!string.IsNullOrEmpty(faxPage))
        {
            emailPage = CreateModifiedActivationHTMLPage("registerproductemail.html", name, version, serial, company, email, "", "", actcode);
            if (!string.IsNullOrEmpty(emailPage))
            {
                mainPage = CreateModifiedActivationHTMLPage(filename, name, version, serial, company, email, System.IO.Path.GetFileName(faxPage), System.IO.Path.GetFileName(emailPage), actcode);
                if (!string.IsNullOrEmpty(mainPage))
                {
                    ShowWebPage(mainPage, false);
                }
            }
        }
    }

    internal static System.Windows.Forms.DialogResult TopMostMessageBox(string s1, string s2, System.Windows.Forms.MessageBoxButtons buttons, System.Windows.Forms.MessageBoxIcon icon, System.Windows.Forms.MessageBoxDefaultButton defaultButton)
    {
        System.Windows.Forms.Form owner = null;
        // A hidden form marked TopMost is used as the owner so the message box appears in front of
        // other windows.
        owner = new System.Windows.Forms.Form();
        owner.TopMost = true;
        System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show(owner, s1, s2, buttons, icon, defaultButton);
        return result;
    }

    /// <summary>
    /// Splits at the last space of the trimmed name: everything before it is the first name and
    /// everything after it is the last name. For example, "Mary Ann Lee" gives "Mary Ann" and
    /// "Lee". With no space, lastSpace is -1, so fname becomes "" and lname is the whole trimmed
    /// name.
    /// </summary>
    internal static void NameSplit(string name, ref string fname, ref string lname)
    {
        string trimmed = null;
        trimmed = name.Trim();
        int lastSpace = trimmed.LastIndexOf(' ');
        if (lastSpace > 0)
        {
            fname = trimmed.Substring(0, lastSpace);
        }
        else
        {
            fname = "";
        }
        lname = trimmed.Substring(lastSpace + 1);
    }

    /// <summary>
    /// The probe result is cached in fmr: 1 means LocalMachine, 2 means CurrentUser, 3 means
    /// neither is writable, and any other value means not yet probed. Only the first call tests
    /// writability, LocalMachine before CurrentUser, and later calls return the cached choice,
    /// including the null for "neither".
    /// </summary>
    internal static Microsoft.Win32.RegistryKey GetWriteableRegistryBranch()
    {
        Microsoft.Win32.RegistryKey branch;
        int cached = fmr;
        switch (cached)
        {
            case 1:
                {
                    branch = Microsoft.Win32.Registry.LocalMachine;
                    break;
                }
            case 2:
                {
                    branch = Microsoft.Win32.Registry.CurrentUser;
                    break;
                }
            case 3:
                {
                    branch = null;
                    break;
                }
            default:
                {
                    if (CheckForWriteableKey(Microsoft.Win32.Registry.LocalMachine))
                    {
                        fmr = 1;
                        branch = Microsoft.Win32.Registry.LocalMachine;
                    }
                    else
                    {
                        if (CheckForWriteableKey(Microsoft.Win32.Registry.CurrentUser))
                        {
                            fmr = 2;
                            branch = Microsoft.Win32.Registry.CurrentUser;
                        }
                        else
                        {
                            fmr = 3;
                            branch = null;
                        }
                    }
                    break;
                }
        }
        return branch;
    }

    /// <summary>
    /// With hkcu_first true the search order is CurrentUser, then LocalMachine, and it stops there.
    /// With hkcu_first false it tries LocalMachine first and falls back to CurrentUser. Either way
    /// the result is null when neither hive has the key, and the caller owns the returned key and
    /// must close it.
    /// </summary>
    internal static Microsoft.Win32.RegistryKey OpenSubkeyIfDataExists(string pathname, bool hkcu_first)
    {
        Microsoft.Win32.RegistryKey result, machineKey;
        Microsoft.Win32.RegistryKey userKey = null;
        machineKey = null;
        if (hkcu_first)
        {
            userKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(pathname);
            if (userKey != null)
            {
                return userKey;
            }
        }
        machineKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(pathname);
        if (machineKey != null || hkcu_first)
        {
            result = machineKey;
        }
        else
        {
            result = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(pathname);
        }
        return result;
    }

    internal static Microsoft.Win32.RegistryKey OpenSubkeyReadonly(string pathname)
    {
        string subPath;
        Microsoft.Win32.RegistryKey root = null;
        subPath = null;
        root = null;
        subPath = pathname;
        // A leading "HKLM\\" or "HKCU\\" selects the hive and is cut off by Substring(5), so
        // "HKCU\\Software\\X" opens "Software\\X" under CurrentUser. A path with no prefix is
        // opened as given under LocalMachine.
        if (subPath.StartsWith("HKLM\\"))
        {
            root = Microsoft.Win32.Registry.LocalMachine;
            subPath = subPath.Substring(5);
        }
        else
        {
            if (subPath.StartsWith("HKCU\\"))
            {
                root = Microsoft.Win32.Registry.CurrentUser;
                subPath = subPath.Substring(5);
            }
            else
            {
                root = Microsoft.Win32.Registry.LocalMachine;
            }
        }
        Microsoft.Win32.RegistryKey result;
        if (root == null)
        {
            result = null;
        }
        else
        {
            result = root.OpenSubKey(subPath);
        }
        return result;
    }

    /// <summary>
    /// The no-value result differs by kind: -1 for the call-home time and 0 for the registration
    /// nag. A missing key, and stored values of -1 or 1, all map to that same result.
    /// </summary>
    internal static long GetNagTime(OfficeVer ver, bool FNECallHome)
    {
        Microsoft.Win32.RegistryKey key = null;
        long time, result;
        string valueName = null;
        key = OpenNagSecurityKey(ver);
        if (key == null)
        {
            int noTime;
            if (FNECallHome)
            {
                noTime = -1;
            }
            else
            {
                noTime = 0;
            }
            result = noTime;
        }
        else
        {
            string name;
            if (FNECallHome)
            {
                name = "FNECallHome";
            }
            else
            {
                name = "RegistrationNag";
            }
            valueName = name;
            time = GetTimeFromOpenKey(key, valueName, true);
            // The key is closed as soon as the value has been read, before the value is checked,
            // so no path leaves it open.
            key.Close();
            if (time == -1 || time == 1)
            {
                int noTime;
                if (FNECallHome)
                {
                    noTime = -1;
                }
                else
                {
                    noTime = 0;
                }
                result = noTime;
            }
            else
            {
                result = time;
            }
        }
        return result;
    }

    /// <summary>
    /// Uses only the first opening and the first closing tag of keyword. Any earlier entry for
    /// keyword is removed before the new one is added, so the call replaces rather than throws on a
    /// duplicate. For example, keyword "a" in "&lt;a&gt; x &lt;/a&gt;" gives start 3 and end 6,
    /// stored as "x".
    /// </summary>
    internal static void ExtractResponseValue(System.Collections.Generic.Dictionary<string, string> response, string keyword, string value)
    {
        int start = value.IndexOf("<" + keyword + ">");
        if (start != -1)
        {
            int end = value.IndexOf("</" + keyword + ">");
            if (end != -1)
            {
                // Skips past the opening tag, whose length is the keyword plus the two angle
                // brackets.
                start = start + (keyword.Length + 2);
                response.Remove(keyword);
                response.Add(keyword, value.Substring(start, end - start).Trim());
            }
        }
    }

    /// <summary>
    /// Returns a pointer to the wide characters without copying. The pointer is inline or on the
    /// heap depending on a capacity of 8 or more, and it is valid only until the string is next
    /// reallocated.
    /// </summary>
    internal static unsafe char* WString_CStr(std.hb* str)
    {
        char* data = (char*)str;
        int large;
        if (8u <= (((std.lz*)str)->_Myres))
        {
            large = 1;
        }
        else
        {
            large = 0;
        }
        if (large != 0)
        {
            data = (char*)((std.lz*)str)->_Bx._Ptr;
        }
        char* result = data;
        return result;
    }

    internal static unsafe void ActivationRegEntry_SetCheckSum(ActivationRegEntry* entry, std.dy* ac)
    {
        gku(&entry->checkSum, ac);
    }

    internal static unsafe void ActivationRegEntry_SetTrialInfo(ActivationRegEntry* entry, bool hadExpiredLicense, bool isTrial, long tb)
    {
        // Marks the entry's NAT_since_JVS_Installed field as set whenever trial information is
        // written.
        entry->NAT_since_JVS_Installed = 1;
        entry->hadExpiredLicense = hadExpiredLicense;
        entry->isTrial = isTrial;
        entry->timebomb = tb;
    }

    internal static unsafe void ActivationRegEntry_SetNagTime(ActivationRegEntry* entry, long nt)
    {
        entry->nagTime = nt;
    }

    internal static unsafe void ActivationRegEntry_SetSerialNumber(ActivationRegEntry* entry, std.dy* s)
    {
        gku(&entry->serialNumber, s);
    }

    /// <summary>
    /// nagtime is read as a tick count from DateTime's zero point. It is time to nag again once the
    /// current local time is more than two days past that moment; for example, a nagtime of 0
    /// always gives true.
    /// </summary>
    internal static bool TimeToNagAgain(long nagtime)
    {
        bool result;
        System.DateTime nextNag, lastNag;
        lastNag = default (System.DateTime);
        lastNag = lastNag.AddTicks(nagtime);
        nextNag = lastNag.AddDays(2);
        if (System.DateTime.Now > nextNag)
        {
            result = true;
        }
        else
        {
            result = false;
        }
        return result;
    }

    /// <summary>
    /// Each output byte is 0xFF XORed with every input byte except the one at the same index. For
    /// example, the input {0x01, 0x02} gives {0xFD, 0xFE}. The in and out buffers must be separate,
    /// because out is written while later iterations still read in. Cost grows with numBytes
    /// squared.
    /// </summary>
    internal static unsafe void ActCodeEncrypt(byte* @in, byte* @out, int numBytes)
    {
        for (int i = 0; i < numBytes; i++)
        {
            @out[i] = 0xFF;
            for (int j = 0; j < numBytes; j++)
            {
                if (i != j)
                {
                    @out[i] = (byte)(@out[i] ^ @in[j]);
                }
            }
        }
    }

    internal static unsafe int GetTimebombStatusFromActCode(std.dy* actcode)
    {
        int status;
        // The timebomb is first derived from the activation code, then turned into a status, so
        // the status follows only from what the code carries.
        long timebomb = GetTimebombFromActCode(actcode);
        status = GetTimebombStatus(timebomb);
        return status;
    }

    /// <summary>
    /// Clearing fnf makes BAIsCacheValidFor return false until the flag is set again; the cached
    /// version, level and product values stay in place.
    /// </summary>
    internal static void BAResetCache()
    {
        fnf = false;
    }

    internal static bool BAIsCacheSet()
    {
        bool result = fnf;
        return result;
    }

    internal static unsafe bool BAIsCacheValidFor(ProgInfo* whatToActivate, bool overrideToUseLegacy)
    {
        int matches;
        bool result;
        // The cache is refused when fnf is not set, or when fdv is set and the caller asks for the
        // legacy path through overrideToUseLegacy.
        if (!fnf || ((fdv) && (overrideToUseLegacy)))
        {
            result = false;
        }
        else
        {
            ProdCode prod;
            LevCode lev;
            OfficeVer ver = (OfficeVer)whatToActivate->ver;
            lev = (LevCode)whatToActivate->lev;
            prod = (ProdCode)whatToActivate->prod;
            // A hit requires all three cached values fnc, fne and fng to equal the version, level
            // and product in whatToActivate.
            if (fnc == ver && fne == lev && fng == prod)
            {
                matches = 1;
            }
            else
            {
                matches = 0;
            }
            result = matches != 0;
        }
        return result;
    }

    internal static int GetLaunchCountValue(ProdCode prod, LevCode level, OfficeVer ver)
    {
        Microsoft.Win32.RegistryKey key;
        object value;
        string keyPath = null;
        key = null;
        value = null;
        keyPath = CreateSecurityKeyString(prod, ver, level);
        key = null;
        value = null;
        // When the writable branch is CurrentUser, the per-user copy under HKCU is tried first. If
        // it is missing or has no "Launch Count" value, the code falls back to the path without a
        // prefix, which OpenSubkeyReadonly opens under LocalMachine. This call may also run and
        // cache the writability probe.
        if (GetWriteableRegistryBranch() == Microsoft.Win32.Registry.CurrentUser)
        {
            key = OpenSubkeyReadonly("HKCU\\" + keyPath);
            if (key != null)
            {
                value = key.GetValue("Launch Count");
                if (value == null)
                {
                    key.Close();
                    key = null;
                }
            }
        }
        if (key == null)
        {
            key = OpenSubkeyReadonly(keyPath);
            if (key == null)
            {
                // Returns -1 when no key exists, and also when the fallback key has no "Launch
                // Count" value; in that case the key is closed first.
                return -1;
            }
            value = key.GetValue("Launch Count");
            if (value == null)
            {
                key.Close();
                return -1;
            }
        }
        // The stored value is converted to a 64-bit number and the key is closed before
        // decryption. A stored value that cannot be converted makes System.Convert throw, and then
        // the key stays open.
        long encrypted = System.Convert.ToInt64(value);
        key.Close();
        int result = DecryptLaunchCount(encrypted, prod, level, ver);
        return result;
    }

    /// <summary>
    /// Two iterators differ exactly when their element pointers differ; no range is checked.
    /// </summary>
    internal static unsafe bool SkuIterator_NotEqual(std.cph* left, std.cph* _Right)
    {
        int equal;
        if (left->_Ptr == _Right->_Ptr)
        {
            equal = 1;
        }
        else
        {
            equal = 0;
        }
        int notEqual;
        if (equal == 0)
        {
            notEqual = 1;
        }
        else
        {
            notEqual = 0;
        }
        bool result = notEqual != 0;
        return result;
    }

    internal static unsafe SKU_FNELicense* SkuIterator_Deref(std.cph* iterator)
    {
        SKU_FNELicense* license = iterator->_Ptr;
        return license;
    }

    /// <summary>
    /// Writes the vector's _Mylast into the caller's iterator and returns that iterator, giving the
    /// one-past-the-end position for loops with SkuIterator_NotEqual.
    /// </summary>
    internal static unsafe std.cpj* SkuVector_End(std.cpi* licenses, std.cpj* iterator)
    {
        std.cpj* result;
        SKU_FNELicense* last = licenses->_Mylast;
        iterator->_Ptr = last;
        result = iterator;
        return result;
    }
}
