/*
 * Connects native callers to managed dialogs and a few managed assemblies. Native string objects
 * become char pointers by testing an int at offset 20: at 16 or more, the text is at the address
 * stored at offset 0; below that, it starts at offset 0 itself. Each dialog is kept alive by a
 * GCHandle whose value sits in the first four bytes of a native slot. The Get*Dialog methods build
 * the dialog when its handle targets nothing and otherwise return the stored one. A resolve
 * handler loads a fixed set of libraries, and facets are pushed onto a linked list headed by fuc
 * that is drained at teardown.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1
{
	/// <summary>
	/// Returns true only when SHMessageBoxCheckA returns 1. The three strings are converted in
	/// place without copying, so they must stay alive for the duration of the call.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool MessagePopupOkCancelSuppressable(std.dy* message, std.dy* title, std.dy* guidForSuppression)
	{
		sbyte* ptr = (sbyte*)message;
		// The same offset-20 test is repeated for title and guidForSuppression below.
		if (*(int*)((byte*)message + 20) >= 16)
		{
			ptr = (sbyte*)(*(int*)message);
		}
		sbyte* ptr2 = (sbyte*)title;
		if (*(int*)((byte*)title + 20) >= 16)
		{
			ptr2 = (sbyte*)(*(int*)title);
		}
		sbyte* ptr3 = (sbyte*)guidForSuppression;
		if (*(int*)((byte*)guidForSuppression + 20) >= 16)
		{
			ptr3 = (sbyte*)(*(int*)guidForSuppression);
		}
		// The owner window is null, so the box has no parent window.
		return SHMessageBoxCheckA(null, ptr, ptr2, 65u, 2, ptr3) == 1;
	}

	/// <summary>
	/// Maps a requested assembly to a file beside the executing assembly when its simple name is
	/// one of five fixed names.
	/// </summary>
	internal static Assembly ResolveDotNetAssembly(object sender, ResolveEventArgs args)
	{
		AssemblyName assemblyName = new AssemblyName(args.Name);
		string fileNameWithoutExtension = Path.GetFileNameWithoutExtension("GalleVan.ChemDraw.ChemDrawDotNET.dll");
		List<string> list = new List<string>();
		list.Add(fileNameWithoutExtension);
		list.Add("AxInterop.ChemDrawControl17");
		list.Add("Interop.ChemDrawControl17");
		list.Add("AxInterop.ChemDrawControlConst11");
		list.Add("Interop.ChemDrawControlConst11");
		foreach (string item in list)
		{
			// Equals is ordinal and case-sensitive, so a name differing only in case falls through
			// to null.
			if (assemblyName.Name.Equals(item))
			{
				// A match on name N loads N.dll from the directory of the executing assembly, not
				// from the requester's location.
				return Assembly.LoadFrom(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), item + ".dll"));
			}
		}
		// Returning null leaves resolution to other handlers or to the runtime's load failure.
		return null;
	}

	internal static unsafe DotNETBridge* ConstructDotNETBridge(DotNETBridge* _this)
	{
		// Each call adds one more subscription of the same handler.
		AppDomain.CurrentDomain.AssemblyResolve += ResolveDotNetAssembly;
		return _this;
	}

	/// <summary>
	/// Builds the search dialog the first time its handle has no target, then returns the stored
	/// instance on every later call.
	/// </summary>
	internal static unsafe GalleVan.ChemDraw.ChemDrawDotNET.Reaxys.ReaxysSearchDialog GetReaxysSearchDialog(ReaxysSearchDialogReference* dotNetReference)
	{
		// The handle slot sits four bytes into the reference object.
		ReaxysSearchDialogReference* ptr = (ReaxysSearchDialogReference*)((byte*)dotNetReference + 4);
		if (ReaxysDialogRootGet((cqz*)ptr) == null)
		{
			GalleVan.ChemDraw.ChemDrawDotNET.Reaxys.ReaxysSearchDialog t = new GalleVan.ChemDraw.ChemDrawDotNET.Reaxys.ReaxysSearchDialog((nint)gln((avw*)dotNetReference));
			// Reset retargets the existing handle, so this slot must already hold an allocated
			// handle.
			ReaxysDialogAutoRootReset((msclr.cqy*)ptr, t);
		}
		return ReaxysDialogRootGet((cqz*)ptr);
	}

	internal static unsafe GalleVan.ChemDraw.ChemDrawDotNET.Reaxys.ReaxysSearchDialog ReaxysDialogAutoRootGet(msclr.cqy* _This)
	{
		return ReaxysDialogRootGet((cqz*)_This);
	}

	internal static unsafe msclr.cqy* ReaxysDialogAutoRootAssign(msclr.cqy* _This, GalleVan.ChemDraw.ChemDrawDotNET.Reaxys.ReaxysSearchDialog _right)
	{
		ReaxysDialogAutoRootReset(_This, _right);
		return _This;
	}

	/// <summary>
	/// Allocates a normal GCHandle so the dialog stays reachable while only native memory refers to
	/// it; the handle is stored as a 32-bit int.
	/// </summary>
	internal static unsafe msclr.cqy* ConstructReaxysDialogAutoRoot(msclr.cqy* _This, GalleVan.ChemDraw.ChemDrawDotNET.Reaxys.ReaxysSearchDialog _ptr)
	{
		*(int*)_This = (int)(IntPtr)GCHandle.Alloc(_ptr);
		return _This;
	}

	[SecuritySafeCritical]
	internal static unsafe GalleVan.ChemDraw.ChemDrawDotNET.Reaxys.ReaxysSearchDialog ReaxysDialogRootGet(cqz* _This)
	{
		// Reads the handle from the slot and casts its target; a null target yields null.
		return (GalleVan.ChemDraw.ChemDrawDotNET.Reaxys.ReaxysSearchDialog)((GCHandle)new IntPtr(*(int*)_This)).Target;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void FreeReaxysDialogRoot(cqz* _This)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)_This);
		handle.Free();
		*(int*)_This = 0;
	}

	internal static unsafe cqz* ConstructReaxysDialogRoot(cqz* _This, GalleVan.ChemDraw.ChemDrawDotNET.Reaxys.ReaxysSearchDialog t)
	{
		*(int*)_This = (int)(IntPtr)GCHandle.Alloc(t);
		return _This;
	}

	/// <summary>
	/// False after a null assignment even though the handle itself is still allocated.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ReaxysDialogAutoRootHasValue(msclr.cqy* _This)
	{
		return ReaxysDialogRootGet((cqz*)_This) != null;
	}

	internal static unsafe msclr.cqy* ReaxysDialogAutoRootAssignValue(msclr.cqy* _This, GalleVan.ChemDraw.ChemDrawDotNET.Reaxys.ReaxysSearchDialog _right)
	{
		ReaxysDialogAutoRootReset(_This, _right);
		return _This;
	}

	/// <summary>
	/// Passing the current dialog does nothing. Otherwise the old dialog is disposed before the
	/// handle is retargeted, and passing null disposes it and leaves an empty handle.
	/// </summary>
	internal static unsafe void ReaxysDialogAutoRootReset(msclr.cqy* _This, GalleVan.ChemDraw.ChemDrawDotNET.Reaxys.ReaxysSearchDialog _new_ptr)
	{
		if (ReaxysDialogRootGet((cqz*)_This) != _new_ptr)
		{
			if (ReaxysDialogRootGet((cqz*)_This) != null)
			{
				ReaxysDialogRootGet((cqz*)_This).Dispose();
			}
			ReaxysDialogRootAssign((cqz*)_This, _new_ptr);
		}
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe cqz* ReaxysDialogRootAssign(cqz* _This, GalleVan.ChemDraw.ChemDrawDotNET.Reaxys.ReaxysSearchDialog t)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)_This);
		handle.Target = t;
		return _This;
	}

	/// <summary>
	/// Same lazy scheme as the search dialog, using the add-in dialog handle four bytes into its
	/// reference.
	/// </summary>
	internal static unsafe GalleVan.ChemDraw.ChemDrawDotNET.AddIns.AddInContainerDialog GetAddInContainerDialog(AddInContainerDialogReference* dotNetReference)
	{
		AddInContainerDialogReference* ptr = (AddInContainerDialogReference*)((byte*)dotNetReference + 4);
		if (AddInDialogRootGet((crf*)ptr) == null)
		{
			GalleVan.ChemDraw.ChemDrawDotNET.AddIns.AddInContainerDialog t = new GalleVan.ChemDraw.ChemDrawDotNET.AddIns.AddInContainerDialog((nint)gln((avw*)dotNetReference));
			AddInDialogAutoRootReset((msclr.cre*)ptr, t);
		}
		return AddInDialogRootGet((crf*)ptr);
	}

	internal static unsafe void SetAddInContainerDialogTitle(AddInContainerDialogWrapper* _this, std.dy* title)
	{
		sbyte* ptr = (sbyte*)title;
		if (*(int*)((byte*)title + 20) >= 16)
		{
			ptr = (sbyte*)(*(int*)title);
		}
		// The wrapper keeps its dialog reference pointer at offset 12.
		GetAddInContainerDialog((AddInContainerDialogReference*)(*(int*)((byte*)_this + 12))).Text = new string(ptr);
	}

	internal static unsafe GalleVan.ChemDraw.ChemDrawDotNET.AddIns.AddInContainerDialog AddInDialogAutoRootGet(msclr.cre* _This)
	{
		return AddInDialogRootGet((crf*)_This);
	}

	internal static unsafe msclr.cre* AddInDialogAutoRootAssign(msclr.cre* _This, GalleVan.ChemDraw.ChemDrawDotNET.AddIns.AddInContainerDialog _right)
	{
		AddInDialogAutoRootReset(_This, _right);
		return _This;
	}

	internal static unsafe msclr.cre* ConstructAddInDialogAutoRoot(msclr.cre* _This, GalleVan.ChemDraw.ChemDrawDotNET.AddIns.AddInContainerDialog _ptr)
	{
		*(int*)_This = (int)(IntPtr)GCHandle.Alloc(_ptr);
		return _This;
	}

	[SecuritySafeCritical]
	internal static unsafe GalleVan.ChemDraw.ChemDrawDotNET.AddIns.AddInContainerDialog AddInDialogRootGet(crf* _This)
	{
		return (GalleVan.ChemDraw.ChemDrawDotNET.AddIns.AddInContainerDialog)((GCHandle)new IntPtr(*(int*)_This)).Target;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void FreeAddInDialogRoot(crf* _This)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)_This);
		handle.Free();
		*(int*)_This = 0;
	}

	internal static unsafe crf* ConstructAddInDialogRoot(crf* _This, GalleVan.ChemDraw.ChemDrawDotNET.AddIns.AddInContainerDialog t)
	{
		*(int*)_This = (int)(IntPtr)GCHandle.Alloc(t);
		return _This;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AddInDialogAutoRootHasValue(msclr.cre* _This)
	{
		return AddInDialogRootGet((crf*)_This) != null;
	}

	internal static unsafe msclr.cre* AddInDialogAutoRootAssignValue(msclr.cre* _This, GalleVan.ChemDraw.ChemDrawDotNET.AddIns.AddInContainerDialog _right)
	{
		AddInDialogAutoRootReset(_This, _right);
		return _This;
	}

	internal static unsafe void AddInDialogAutoRootReset(msclr.cre* _This, GalleVan.ChemDraw.ChemDrawDotNET.AddIns.AddInContainerDialog _new_ptr)
	{
		if (AddInDialogRootGet((crf*)_This) != _new_ptr)
		{
			if (AddInDialogRootGet((crf*)_This) != null)
			{
				AddInDialogRootGet((crf*)_This).Dispose();
			}
			AddInDialogRootAssign((crf*)_This, _new_ptr);
		}
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe crf* AddInDialogRootAssign(crf* _This, GalleVan.ChemDraw.ChemDrawDotNET.AddIns.AddInContainerDialog t)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)_This);
		handle.Target = t;
		return _This;
	}

	internal static unsafe void DestroyAddInWindow(ChemDrawAPI.AddInWindowWin* _this)
	{
		naw((ChemDrawAPI.Window*)_this);
	}

	internal static unsafe void CloseAddInWindow(ChemDrawAPI.AddInWindowWin* _this)
	{
		// The window keeps its dialog reference at offset 4; calling through
		// GetAddInContainerDialog builds the dialog if needed, even just to close it.
		GetAddInContainerDialog((AddInContainerDialogReference*)(*(int*)((byte*)_this + 4))).Close();
	}

	internal static unsafe void SetAddInWindowCloseHandler(ChemDrawAPI.AddInWindowWin* _this, std.dy* handler)
	{
		sbyte* ptr = (sbyte*)handler;
		if (*(int*)((byte*)handler + 20) >= 16)
		{
			ptr = (sbyte*)(*(int*)handler);
		}
		// The handler is passed to the dialog as a managed string copied from the native text.
		GetAddInContainerDialog((AddInContainerDialogReference*)(*(int*)((byte*)_this + 4))).SetCloseHandler(new string(ptr));
	}

	internal static unsafe void ResizeAddInWindow(ChemDrawAPI.AddInWindowWin* _this, uint width, uint height)
	{
		GetAddInContainerDialog((AddInContainerDialogReference*)(*(int*)((byte*)_this + 4))).ResizeTo(width, height);
	}

	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal static unsafe void __ehvec_ctor(void* ptr, [In] uint size, int count, delegate*<void*, void> constructor, delegate*<void*, void> destructor)
	{
		// Forwards to the overload that takes the count as uint.
		__ehvec_ctor(ptr, size, (uint)count, constructor, destructor);
	}

	/// <summary>
	/// A node is 8 bytes: the next pointer at offset 0 and the facet pointer at offset 4.
	/// </summary>
	internal static unsafe std._Fac_node* ConstructFacetNode([In] std._Fac_node* _Arg0, std._Fac_node* _Nextarg, std._Facet_base* _Facptrarg)
	{
		*(std._Fac_node**)_Arg0 = _Nextarg;
		*(std._Facet_base**)((byte*)_Arg0 + 4) = _Facptrarg;
		return _Arg0;
	}

	internal static unsafe void DestroyFacetTidyRegistration(std._Fac_tidy_reg_t* _this)
	{
		// Drains the list from its head: each node is unlinked before moi runs on it and its 8
		// bytes are freed, so fuc ends as null.
		if (fuc != null)
		{
			do
			{
				std._Fac_node* arg0 = fuc;
				fuc = *(std._Fac_node**)fuc;
				moi(arg0);
				delete(arg0, 8u);
			}
			while (fuc != null);
		}
	}

	internal static unsafe void* DeleteFacetNode([In] std._Fac_node* _this, [In] uint A_0)
	{
		moi(_this);
		// The low bit of A_0 decides whether memory is freed: A_0 = 1 runs moi and frees the node,
		// A_0 = 0 only runs moi.
		if ((A_0 & 1) != 0)
		{
			delete(_this, 8u);
		}
		return _this;
	}

	internal static unsafe void RegisterFacetTidyAtExit()
	{
		// Queues mom for process exit through _atexit_m.
		_atexit_m(&mom);
	}

	/// <summary>
	/// Pushes the facet at the head of the list, so the newest facet is visited first during
	/// teardown.
	/// </summary>
	internal static unsafe void RegisterFacet(std._Facet_base* _This)
	{
		std._Fac_node* ptr = (std._Fac_node*)@new(8u);
		std._Fac_node* ptr2;
		try
		{
			if (ptr != null)
			{
				*(std._Fac_node**)ptr = fuc;
				*(std._Facet_base**)((byte*)ptr + 4) = _This;
				ptr2 = ptr;
			}
			else
			{
				ptr2 = null;
			}
		}
		catch
		{
			// If linking throws, the new node is freed before the exception is rethrown.
			delete(ptr, 8u);
			throw;
		}
		// The head changes only after the node is fully linked.
		fuc = ptr2;
	}
}
