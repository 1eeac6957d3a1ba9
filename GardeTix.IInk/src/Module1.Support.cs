/*
 * Holds the module's startup and shutdown state and the low-level helpers for the native
 * containers it drives through raw pointers. The static constructor runs the staged initializer,
 * which records each stage's progress and ends by setting initialized. Shutdown runs each exit
 * list from last entry to first and then clears it, so repeat calls do nothing. Strings are read
 * as a buffer with the size at offset 16 and the capacity at 20. Vectors are read as first, last
 * and end pointers at offsets 0, 4 and 8, all kept in 32-bit int fields.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using GardeTix.Certificate;

internal unsafe partial class Module1
{
	/// <summary>
	/// FixedAddressValueType keeps each of these statics at one address for as long as the field
	/// lives.
	/// </summary>
	[FixedAddressValueType]
	internal static bool perProcessInitialized;
	[FixedAddressValueType]
	internal static bool nativeInitialized;
	[FixedAddressValueType]
	internal static bool nativeInitializedByModule;
	[FixedAddressValueType]
	internal static bool initializationFlag;
	[FixedAddressValueType]
	internal static int userCount;
	[FixedAddressValueType]
	internal static void* __onexitbegin_m;
	[FixedAddressValueType]
	internal static void* __onexitend_m;
	[FixedAddressValueType]
	internal static uint __exit_list_size_m;
	[FixedAddressValueType]
	internal static uint __scrt_native_dllmain_reason = uint.MaxValue;
	[FixedAddressValueType]
	internal static __scrt_native_startup_state __scrt_current_native_startup_state;

	static Module1()
	{
		d.LanguageSupport languageSupport;
		// Teardown sits in finally, so the LanguageSupport is destroyed even when initialization
		// throws.
		ConstructLanguageSupport(&languageSupport);
		try
		{
			InitializeLanguageSupport(&languageSupport);
		}
		finally
		{
			DestroyLanguageSupport(&languageSupport);
		}
	}

	/// <summary>
	/// Ignores the callback and returns the local time in ticks.
	/// </summary>
	internal static long xc(CertificateCallback* a)
	{
		return DateTime.Now.Ticks;
	}

	/// <summary>
	/// Zeroes the callback's single 4-byte field and returns the same pointer.
	/// </summary>
	internal static CertificateCallback* wm(CertificateCallback* a)
	{
		*(int*)a = 0;
		return a;
	}

	internal static void ReleaseStringImpl(std.bj* a)
	{
		int num = *(int*)a;
		// The impl keeps its reference count at offset 0. A null impl is skipped, and the impl is
		// freed only when this release takes the count to zero.
		if (num != 0 && Interlocked.Decrement(ref *(int*)num) == 0)
		{
			// The freed size is the length plus 9: the 8-byte header, the text and one more byte.
			// For example, 3 bytes of text frees 12.
			delete((void*)num, (uint)(*(int*)((byte*)num + 4) + 9));
		}
	}

	internal static std.ai* AssignWideString(std.ai* a, char* _Ptr, uint _Count)
	{
		// Capacity is at offset 20 and size at 16. A capacity below 8 means no heap buffer is
		// held, so nothing is freed.
		uint num = (uint)(*(int*)((byte*)a + 20));
		if (_Count > num)
		{
			// The |7 rounds the capacity to one below a multiple of 8, for example 18 becomes 23.
			// One more char is allocated for the terminator.
			uint num2 = _Count | 7u;
			char* ptr = AllocateElements((std.cd*)a, num2 + 1);
			// Copying before the old buffer is freed keeps the copy correct even when _Ptr points
			// into that buffer.
			memmove(ptr, _Ptr, _Count * 2);
			if (8u <= num)
			{
				Deallocate((void*)(*(int*)a), (num + 1) * 2);
			}
			*(int*)a = (int)ptr;
			*(int*)((byte*)a + 20) = (int)num2;
		}
		else
		{
			// memmove tolerates a source that overlaps the current buffer.
			memmove(StringData(a), _Ptr, _Count * 2);
		}
		*(int*)((byte*)a + 16) = (int)_Count;
		*(StringData(a) + _Count) = '\0';
		return a;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool InvokePredicate(h.PredicateWrapper* a, gardetix.iink.String* b)
	{
		// The wrapper's field is a GCHandle to a Predicate<string>. The text is decoded as UTF-8
		// from offset 8, using the byte length at offset 4.
		GCHandle handle = (GCHandle)new IntPtr(*(int*)a);
		sbyte* p = (sbyte*)(*(int*)b);
		string text = new string(p + 8, 0, *(int*)(p + 4), Encoding.UTF8);
		return ((Predicate<string>)handle.Target)(text);
	}

	internal static void* GetStoredFunction(h.PredicateWrapper* a)
	{
		return a;
	}

	internal static void ReleaseReference(uint a)
	{
		// Offset 4 is the use count and offset 8 the weak count. The weak count is decremented
		// only after the last use is gone, and the 12-byte block is freed only when both counts
		// reach zero.
		if (Interlocked.Decrement(ref *(int*)(a + 4)) == 0 && Interlocked.Decrement(ref *(int*)(a + 8)) == 0)
		{
			delete((void*)a, 12u);
		}
	}

	internal static void Deallocate(void* _Ptr, uint _Bytes)
	{
		// Blocks of 4096 bytes or more keep their real start in the 4 bytes before _Ptr and are
		// freed with 35 extra bytes. For example, 4096 frees 4131 bytes from that stored address.
		if (_Bytes >= 4096)
		{
			_Ptr = (void*)(*(int*)((byte*)_Ptr - 4));
			_Bytes += 35;
		}
		delete(_Ptr, _Bytes);
	}

	internal static void FreeVector(std.aj* a)
	{
		int num = *(int*)a;
		// A null first pointer means nothing is held, so a repeat call does nothing. The size
		// freed is the capacity, end minus first.
		if (num != 0)
		{
			Deallocate((void*)num, (uint)(*(int*)((byte*)a + 8) - num));
			*(int*)a = 0;
			*(int*)((byte*)a + 4) = 0;
			*(int*)((byte*)a + 8) = 0;
		}
	}

	/// <summary>
	/// These types share the 12-byte three-pointer layout and are freed as raw bytes, without
	/// releasing each element.
	/// </summary>
	internal static void FreeVector(std.ak* a)
	{
		FreeVector((std.aj*)a);
	}

	internal static void FreeVector(std.ff* a)
	{
		FreeVector((std.aj*)a);
	}

	internal static void FreeVector(std.fz* a)
	{
		FreeVector((std.aj*)a);
	}

	internal static void FreeVector(std.gb* a)
	{
		FreeVector((std.aj*)a);
	}

	internal static void FreeVector(std.gc* a)
	{
		FreeVector((std.aj*)a);
	}

	internal static void FreeVector(std.gd* a)
	{
		FreeVector((std.aj*)a);
	}

	internal static void FreeVector(std.be* a)
	{
		FreeVector((std.aj*)a);
	}

	internal static void FreeVector(std.en* a)
	{
		FreeVector((std.aj*)a);
	}

	internal static void FreeVector(std.eu* a)
	{
		// Elements are destroyed before their storage is freed.
		DestroyRange(a, (std.ev*)(*(int*)a), (std.ev*)(*(int*)((byte*)a + 4)));
		FreeVector((std.aj*)a);
	}

	internal static void FreeVector(std.gj* a)
	{
		DestroyRange(a, (std.fp*)(*(int*)a), (std.fp*)(*(int*)((byte*)a + 4)));
		FreeVector((std.aj*)a);
	}

	internal static void FreeVector(std.hr* a)
	{
		DestroyRange(a, (std.hn*)(*(int*)a), (std.hn*)(*(int*)((byte*)a + 4)));
		FreeVector((std.aj*)a);
	}

	internal static void FreeVector(std.al* a)
	{
		DestroyStringRange((std.hx*)a);
		FreeVector((std.aj*)a);
	}

	internal static void ThrowVectorTooLong()
	{
		throw new InvalidOperationException("vector too long");
	}

	internal static void ConstructRange(std.aj* a, byte* _First, byte* _Last, std.forward_iterator_tag tag)
	{
		// Last is set to the end of the copy, so size equals capacity; for example, 3 bytes give a
		// size and capacity of 3.
		if (AllocateVector(a, (uint)(_Last - _First)))
		{
			*(int*)((byte*)a + 4) = (int)CopyElements(_First, _Last, (byte*)(*(int*)a), (std.bh*)a);
		}
	}

	internal static void AssignRange(std.eu* a, std.ev* _First, std.ev* _Last, std.forward_iterator_tag tag)
	{
		// Each source element's control block, found at element offset 4 with its use count at +4,
		// gains a reference before the target's old elements are released. That order keeps a
		// block held by both ranges from reaching zero in between.
		for (std.ev* ptr = _First; ptr != _Last; ptr = (std.ev*)((byte*)ptr + 8))
		{
			int num = *(int*)((byte*)ptr + 4);
			if (num != 0)
			{
				Interlocked.Increment(ref *(int*)(num + 4));
			}
		}
		DestroyRange(a, (std.ev*)(*(int*)a), (std.ev*)(*(int*)((byte*)a + 4)));
		// Elements are 8 bytes, so the byte span shifted right by 3 counts them. Storage is
		// replaced only when that count exceeds the capacity.
		uint num2 = (uint)((byte*)_Last - (byte*)_First) >> 3;
		if (num2 > (uint)(*(int*)((byte*)a + 8) - *(int*)a) >> 3)
		{
			FreeVector((std.aj*)a);
			AllocateVector(a, num2);
		}
		*(int*)((byte*)a + 4) = (int)CopyElements((byte*)_First, (byte*)_Last, (byte*)(*(int*)a), (std.bh*)a);
	}

	internal static void PushBackInPlace(std.eu* a, std.ev* b)
	{
		EmplaceMoved((std.fc*)a, b);
	}

	internal static void PushBackWithGrowth(std.eu* a, uint _Whereptr, std.ev* b)
	{
		// This is the index of the insertion point. Only the elements before _Whereptr are moved
		// into the new block.
		uint num = (uint)((int)_Whereptr - *(int*)a) >> 3;
		if (num == MaxSize(a))
		{
			ThrowVectorTooLong();
		}
		// For example, with 4 elements last becomes ptr + 32 and end becomes ptr + 8 × the new
		// capacity; then the element is constructed in place.
		uint num2 = CalculateGrowth(a, num + 1);
		std.ev* ptr = AllocateElements((std.ez*)a, num2);
		MoveElements((byte*)(*(int*)a), (byte*)_Whereptr, (byte*)ptr, (std.bh*)a);
		FreeVector((std.aj*)a);
		*(int*)a = (int)ptr;
		*(int*)((byte*)a + 4) = (int)((byte*)ptr + num * 8);
		*(int*)((byte*)a + 8) = (int)((byte*)ptr + num2 * 8);
		PushBackInPlace(a, b);
	}

	internal static void PushBackInPlace(std.gj* a, std.fp* b)
	{
		EmplaceMoved((std.gu*)a, b);
	}

	internal static void PushBackWithGrowth(std.gj* a, uint _Whereptr, std.fp* b)
	{
		// fp and hn are 8-byte elements like ev, so growth reuses the ev version.
		PushBackWithGrowth((std.eu*)a, _Whereptr, (std.ev*)b);
	}

	internal static void PushBackInPlace(std.hr* a, std.hn* b)
	{
		EmplaceMoved((std.hv*)a, b);
	}

	internal static void PushBackWithGrowth(std.hr* a, uint _Whereptr, std.hn* b)
	{
		PushBackWithGrowth((std.eu*)a, _Whereptr, (std.ev*)b);
	}

	internal static void DestroyStream(std.bg* a)
	{
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool HasPerProcessInitialization()
	{
		// Both checks return true, so InitializeDefaultDomain depends only on the flags.
		return true;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool HasNativeInitialization()
	{
		return true;
	}

	[SecurityCritical]
	internal static void InitializeDefaultDomain()
	{
		if (HasPerProcessInitialization() && !perProcessInitialized)
		{
			_initatexit_m();
			perProcessInitialized = true;
		}
		if (HasNativeInitialization() && !nativeInitialized)
		{
			// The native state moves from uninitialized to initialized at most once, and
			// nativeInitializedByModule records that this module made that move.
			if (__scrt_current_native_startup_state == __scrt_native_startup_state.uninitialized)
			{
				__scrt_current_native_startup_state = __scrt_native_startup_state.initialized;
				nativeInitializedByModule = true;
			}
			nativeInitialized = true;
		}
	}

	[SecurityCritical]
	internal static void InitializeStages(d.LanguageSupport* a)
	{
		// Each stage is set to started before its work and finished after it. initialized becomes
		// 1 only when all four stages finish.
		firstStageProgress = d.Progress.started;
		initializationFlag = true;
		firstStageProgress = d.Progress.finished;
		secondStageProgress = d.Progress.started;
		if (NeedsInitialization())
		{
			InitializeDefaultDomain(a);
		}
		secondStageProgress = d.Progress.finished;
		thirdStageProgress = d.Progress.started;
		_initatexit_app_domain();
		thirdStageProgress = d.Progress.finished;
		fourthStageProgress = d.Progress.started;
		InitializeUnloadRegistration(a);
		fourthStageProgress = d.Progress.finished;
		initialized = 1;
	}

	[SecurityCritical]
	internal static void UninitializeDefaultDomain()
	{
		ExitCallback(null);
	}

	[SecurityCritical]
	internal static void RunExitList(void* _Begin, void* _End)
	{
		int* ptr = (int*)DecodePointer(_Begin);
		int* ptr2 = (int*)DecodePointer(_End);
		if (ptr != null)
		{
			// Entries run from the last registered back to the first, skipping zero slots, and
			// then the list is freed. A null list does nothing.
			while (--ptr2 >= ptr)
			{
				if (*ptr2 != 0)
				{
					delegate*<void> func = (delegate*<void>)DecodePointer((void*)(*ptr2));
					func();
				}
			}
			Marshal.FreeHGlobal(new IntPtr(ptr));
		}
	}

	[SecurityCritical]
	internal static void _exit_callback()
	{
		// The list is cleared after it runs, so a second call does nothing and ReleaseDomain runs
		// once per list.
		if (__exit_list_size_m != 0)
		{
			RunExitList(__onexitbegin_m, __onexitend_m);
			__onexitbegin_m = null;
			__onexitend_m = null;
			__exit_list_size_m = 0u;
			ReleaseDomain();
		}
	}

	[SecurityCritical]
	internal static void _app_exit_callback()
	{
		if (__exit_list_size_app_domain != 0)
		{
			RunExitList(__onexitbegin_app_domain, __onexitend_app_domain);
			__onexitbegin_app_domain = null;
			__onexitend_app_domain = null;
			__exit_list_size_app_domain = 0u;
			ReleaseDomain();
		}
	}

	[SecurityCritical]
	internal static void AllocateDomainHandle(object value)
	{
		// The handle keeps value alive until FreeDomainHandle frees it.
		domainHandle = GCHandle.ToIntPtr(GCHandle.Alloc(value)).ToPointer();
	}

	[SecurityCritical]
	internal static object GetDomainObject()
	{
		ValueType valueType = GetDomainHandle();
		if (valueType != null)
		{
			return ((GCHandle)valueType).Target;
		}
		return null;
	}

	[SecurityCritical]
	internal static void FreeDomainHandle()
	{
		ValueType valueType = GetDomainHandle();
		if (valueType != null)
		{
			((GCHandle)valueType).Free();
			// With the handle cleared, GetDomainObject returns null afterwards.
			domainHandle = null;
		}
	}
}
