/*
 * Drives Module1's helpers directly. Each test builds native strings, vectors and control blocks
 * by writing raw words at the offsets the helpers read, calls a helper, and checks the resulting
 * words, reference counts or returned values. The registry tests delete the values they write. The
 * last test runs the module's unload path and checks that the exit lists, flags and domain handle
 * are cleared.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;
using GardeTix.Certificate;
using Microsoft.Win32;
using Xunit;

public unsafe class Module1Tests
{
	private static RegistryValueKind KindOf(string key)
	{
		// Opens the module's registry path under the current user to read the stored value's type.
		using (RegistryKey registryKey = Registry.CurrentUser.OpenSubKey(Module1.GetRegistryPath()))
		{
			return registryKey.GetValueKind(key);
		}
	}

	private static string Text(gardetix.iink.String* s)
	{
		// The impl holds the byte length at offset 4 and the UTF-8 bytes from offset 8.
		byte* impl = (byte*)(*(int*)s);
		return Encoding.UTF8.GetString(impl + 8, *(int*)(impl + 4));
	}

	private static int Block(int uses)
	{
		// Builds a 12-byte control block with the given use count in word 1 and a weak count of 1
		// in word 2; word 0 is left unset.
		int* block = (int*)Module1.@new(12u);
		block[1] = uses;
		block[2] = 1;
		return (int)block;
	}

	private static std.ev Shared(int block)
	{
		// Pushing or releasing such an element accounts for one of the block's uses, as the
		// use-count checks below expect.
		std.ev ev;
		*(int*)&ev = block;
		*(int*)((byte*)&ev + 4) = block;
		return ev;
	}

	[Fact]
	public void RegistryStorageReadsBackWhatWasWrittenWithItsKind()
	{
		Module1.WriteRegistryNumber(null, "test-number", 42L);
		Module1.WriteRegistryString(null, "test-string", "ink");
		// Numbers come back as long and are stored as QWord, strings are stored as String, and a
		// deleted name reads back null.
		Assert.Equal(42L, Module1.ReadRegistryValue(null, "test-number"));
		Assert.Equal(RegistryValueKind.QWord, KindOf("test-number"));
		Assert.Equal("ink", Module1.ReadRegistryValue(null, "test-string"));
		Assert.Equal(RegistryValueKind.String, KindOf("test-string"));
		Module1.DeleteRegistryValue(null, "test-number");
		Module1.DeleteRegistryValue(null, "test-string");
		Assert.Null(Module1.ReadRegistryValue(null, "test-number"));
		// Deleting an empty name is expected to return without throwing.
		Module1.DeleteRegistryValue(null, "");
		Assert.Equal(0L, Module1.ReadFirstStoredNumber(null));
		// The folder ends in GardeTix followed by the entry assembly's name.
		Assert.EndsWith("\\GardeTix\\" + Assembly.GetEntryAssembly().GetName().Name, Module1.GetLocalDataFolder());
	}

	[Fact]
	public void CertificateCallbackStoresTheCurrentNumber()
	{
		CertificateCallback* callback = (CertificateCallback*)Module1.CreateCertificateCallback(null);
		Assert.True(callback != null);
		long before = DateTime.Now.Ticks;
		Module1.StoreCurrentNumber(callback);
		// The stored value is a tick count taken between before and this check, so it must lie in
		// that range.
		long stored = (long)Module1.ReadRegistryValue(callback, "s4gezc8h9q6rcqykg4zcs69ugebcxyut99mg47d9");
		Assert.InRange(stored, before, DateTime.Now.Ticks);
		Assert.Equal(RegistryValueKind.QWord, KindOf("s4gezc8h9q6rcqykg4zcs69ugebcxyut99mg47d9"));
		Module1.DeleteRegistryValue(callback, "s4gezc8h9q6rcqykg4zcs69ugebcxyut99mg47d9");
		// The callback is 4 bytes and is freed with that size.
		Module1.delete(callback, 4u);
	}

	[Fact]
	public void StringsCarryTheirTextIntoTheStringImpl()
	{
		std.bc inline;
		Module1.InitializeString(&inline);
		// Short text fits the inline area, so the bytes go straight to offset 0 before
		// SetStringSize.
		Marshal.Copy(Encoding.ASCII.GetBytes("ink"), 0, (IntPtr)(&inline), 3);
		Module1.SetStringSize(&inline, 3u);
		gardetix.iink.String s;
		Module1.CreateString(&s, &inline);
		Assert.Equal("ink", Text(&s));
		std.bc heap;
		byte* text = (byte*)Module1.@new(32u);
		Marshal.Copy(Encoding.ASCII.GetBytes("handwriting recognition"), 0, (IntPtr)text, 23);
		*(int*)&heap = (int)text;
		*(int*)((byte*)&heap + 20) = 31;
		// A capacity of 31 at offset 20 marks the 32-byte heap buffer as in use.
		Module1.SetStringSize(&heap, 23u);
		gardetix.iink.String s2;
		Module1.CreateString(&s2, &heap);
		Assert.Equal("handwriting recognition", Text(&s2));
		std.bd wide;
		Module1.InitializeString(&wide);
		((char*)&wide)[0] = 'é';
		((char*)&wide)[1] = '€';
		*(int*)((byte*)&wide + 16) = 2;
		gardetix.iink.String s3;
		Module1.CreateString(&s3, &wide);
		Assert.Equal("é€", Text(&s3));
		// UTF-8 needs 2 bytes for é and 3 for €, giving a length of 5.
		Assert.Equal(5, *(int*)(*(int*)&s3 + 4));
		*(int*)(*(int*)&s) = 2;
		// With the count raised to 2, DestroyString drops only one reference: the impl stays at
		// count 1 with its text intact, and the second call frees it.
		Module1.DestroyString(&s);
		Assert.Equal(1, *(int*)(*(int*)&s));
		Assert.Equal("ink", Text(&s));
		Module1.DestroyString(&s);
		Module1.DestroyString(&s2);
		Module1.DestroyString(&s3);
	}

	[Fact]
	public void AssignWideStringGrowsTheTarget()
	{
		std.ai source;
		std.ai target;
		string text = "a longer wide text";
		// A 24-char buffer with capacity 23 fits the 18-char text, so building the source takes no
		// growth path.
		fixed (char* p = text)
		{
			*(int*)&source = (int)Module1.AllocateElements((std.cd*)&source, 24u);
			*(int*)((byte*)&source + 20) = 23;
			Module1.AssignWideString(&source, p, (uint)text.Length);
		}
		Module1.InitializeString((std.bd*)&target);
		// The target starts with a small capacity, so copying 18 chars must grow it.
		Module1.AssignWideString(&target, &source);
		Assert.Equal(text.Length, *(int*)((byte*)&target + 16));
		Assert.True(*(int*)((byte*)&target + 20) >= text.Length);
		Assert.Equal(text, new string(Module1.StringData(&target)));
	}

	[Fact]
	public void ApplyTransformMapsPoints()
	{
		double* m = stackalloc double[6] { 2, 1, 10, 1, 2, 20 };
		gardetix.iink.graphics.Point point;
		Module1.ApplyTransform((gardetix.iink.graphics.Transform*)m, &point, 3f, 4f);
		// 2·3 + 1·4 + 10 = 20 and 1·3 + 2·4 + 20 = 31. The two-argument overload maps the point in
		// place to the same result.
		Assert.Equal(20f, *(float*)&point);
		Assert.Equal(31f, *((float*)&point + 1));
		*(float*)&point = 3f;
		*((float*)&point + 1) = 4f;
		Module1.ApplyTransform((gardetix.iink.graphics.Transform*)m, &point);
		Assert.Equal(20f, *(float*)&point);
		Assert.Equal(31f, *((float*)&point + 1));
	}

	[Fact]
	public void PushBackGrowsAndKeepsTheOrder()
	{
		std.eu vector = default(std.eu);
		int[] blocks = new int[5];
		for (int i = 0; i < 5; i++)
		{
			blocks[i] = Block(2);
			std.ev ev = Shared(blocks[i]);
			Module1.PushBack(&vector, &ev);
			// PushBack moves out of ev and leaves its control half zero, so each block keeps both
			// of its uses.
			Assert.Equal(0, *((int*)&ev + 1));
		}
		int* first = (int*)(*(int*)&vector);
		// Five 8-byte elements span 40 bytes, and growth may leave spare capacity past that.
		Assert.Equal(40, *((int*)&vector + 1) - (int)first);
		Assert.True(*((int*)&vector + 2) - (int)first >= 40);
		for (int i = 0; i < 5; i++)
		{
			// Word 2i + 1 of the storage is element i's control half, and it holds the blocks in
			// push order, so reallocation keeps the order.
			Assert.Equal(blocks[i], first[2 * i + 1]);
		}
		Module1.DestroyVector(&vector);
		Assert.Equal(0, *(int*)&vector);
		// Destroying the vector releases one use per element, leaving the last block at 1.
		Assert.Equal(1, *(int*)(blocks[4] + 4));
	}

	[Fact]
	public void VectorsCopyRangesAndRefuseCapacitiesPastMaxSize()
	{
		byte* bytes = stackalloc byte[3] { 1, 2, 3 };
		std.aj aj;
		Module1.ConstructVector(&aj, bytes, bytes + 3, null);
		byte* first = (byte*)(*(int*)&aj);
		Assert.Equal(3, *((int*)&aj + 1) - (int)first);
		// Constructing from a range allocates exactly its size, so capacity equals size.
		Assert.Equal(3, *((int*)&aj + 2) - (int)first);
		Assert.Equal(2, first[1]);
		Module1.DestroyVector(&aj);
		Assert.Equal(0, *(int*)&aj + *((int*)&aj + 1) + *((int*)&aj + 2));
		std.eu source = default(std.eu);
		std.eu target = default(std.eu);
		int replaced = Block(2);
		std.ev ev = Shared(replaced);
		Module1.PushBack(&target, &ev);
		int[] blocks = { Block(1), Block(1) };
		foreach (int block in blocks)
		{
			ev = Shared(block);
			Module1.PushBack(&source, &ev);
		}
		Module1.AssignVector(&target, &source);
		// Assignment releases the target's old element (2 to 1) and takes a use on each source
		// block (1 to 2). The target then holds two 8-byte elements, 16 bytes in all.
		Assert.Equal(1, *(int*)(replaced + 4));
		Assert.Equal(16, *((int*)&target + 1) - *(int*)&target);
		Assert.Equal(blocks[1], *(int*)(*(int*)&target + 12));
		Assert.Equal(2, *(int*)(blocks[0] + 4));
		Module1.DestroyVector(&target);
		Module1.DestroyVector(&source);
		// 2^31 bytes, and 2^29 elements of 8 bytes (2^32 bytes), both throw "vector too long".
		InvalidOperationException e = Assert.Throws<InvalidOperationException>(() => { std.aj v; Module1.AllocateVector(&v, 2147483648u); });
		Assert.Equal("vector too long", e.Message);
		Assert.Throws<InvalidOperationException>(() => { std.eu v; Module1.AllocateVector(&v, 536870912u); });
	}

	[Fact]
	public void ReleaseSharedPointerGivesUpOneReference()
	{
		int block = Block(2);
		std.ev ev = Shared(block);
		Module1.ReleaseSharedPointer(&ev);
		// One release drops the use count from 2 to 1 and leaves the weak count at 1.
		Assert.Equal(1, *(int*)(block + 4));
		Assert.Equal(1, *(int*)(block + 8));
		Module1.ReleaseSharedPointer(&ev);
	}

	[Fact]
	public void PutBackCharPutsBackOrRefuses()
	{
		std.bn buffer;
		byte* data = (byte*)Module1.@new(2u);
		data[0] = (byte)'A';
		*(int*)((byte*)&buffer + 4) = (int)data;
		*(int*)((byte*)&buffer + 8) = (int)data + 1;
		*(int*)((byte*)&buffer + 60) = 2;
		// Offsets 4 and 8 hold the buffer start and the current position, and offset 60 holds the
		// mode. With mode 2 only the char just before the position can be put back. 'Z' differs
		// and returns -1, 'A' matches and steps back, and at the buffer start nothing remains.
		Assert.Equal(-1, Module1.PutBackChar(&buffer, 'Z'));
		Assert.Equal('A', Module1.PutBackChar(&buffer, 'A'));
		Assert.Equal(-1, Module1.PutBackChar(&buffer, 'A'));
		*(int*)((byte*)&buffer + 8) = (int)data + 1;
		*(int*)((byte*)&buffer + 60) = 0;
		// With mode 0 a differing char is written into the buffer and the position moves back one.
		Assert.Equal('Z', Module1.PutBackChar(&buffer, 'Z'));
		Assert.Equal((byte)'Z', data[0]);
		Assert.Equal((int)data, *(int*)((byte*)&buffer + 8));
		Assert.Equal(2, Module1.TranslateOpenMode(1));
		Assert.Equal(4, Module1.TranslateOpenMode(2));
		Assert.Equal(0, Module1.TranslateOpenMode(3));
		Assert.Equal(26, Module1.TranslateOpenMode(13));
	}

	[Fact]
	public void HttpWaitsReturnTheResult()
	{
		var response = new HttpResponseMessage(HttpStatusCode.OK);
		// Both waits return the task's own result object.
		Assert.Same(response, Module1.WaitForResponse(Task.Run(() => response)));
		byte[] bytes = { 1, 2 };
		Assert.Same(bytes, Module1.WaitForBytes(Task.Run(() => bytes)));
	}

	[Fact]
	public void EngineCallbacksHaveTheirDefaults()
	{
		Assert.False(Module1.SupportsOffscreenRendering(null));
		Assert.Equal(1f, Module1.GetPixelDensity(null));
		// The defaults are no offscreen rendering, a density of 1 and uint.MaxValue as the surface
		// id.
		Assert.Equal(uint.MaxValue, Module1.CreateOffscreenSurface(null, 1, 1, false));
		gardetix.iink.PointerEvent e;
		Module1.InitializePointerEvent(&e);
		int* p = (int*)&e;
		Assert.Equal(new[] { 3, 0, 0 }, new[] { p[0], p[1], p[2] });
		Assert.Equal(-1L, *(long*)(p + 4));
		Assert.Equal(new[] { 0, 0, -1 }, new[] { p[6], p[7], p[8] });
		var renderer = new GardeTix.IInk.Renderer();
		// The renderer is disposed even with a null wrapper.
		Module1.DisposeRenderer((GardeTix.IInk.RenderTargetWrapper*)null, renderer);
		Assert.True(renderer.Disposed);
		GCHandle handle = GCHandle.Alloc(new Predicate<string>(t => t == "ink"));
		std.gq gq;
		*(int*)((byte*)&gq + 4) = (int)GCHandle.ToIntPtr(handle);
		// The predicate's handle sits at offset 4 of gq, and GetStoredFunction returns that
		// field's address.
		Assert.True(Module1.GetStoredFunction(&gq, null) == (byte*)&gq + 4);
		fixed (byte* text = Encoding.ASCII.GetBytes("inks"))
		{
			gardetix.iink.String s;
			*(int*)&s = (int)Module1.CreateStringImpl((sbyte*)text, 3u);
			// Three bytes give "ink", which matches; all four bytes give "inks", which does not.
			Assert.True(Module1.InvokePredicate(&gq, &s));
			*(int*)&s = (int)Module1.CreateStringImpl((sbyte*)text, 4u);
			Assert.False(Module1.InvokePredicate(&gq, &s));
		}
		handle.Free();
	}

	[Fact]
	public void ModuleStartsAndEnds()
	{
		Assert.Equal(1, Module1.initialized);
		Assert.Equal(d.Progress.finished, Module1.fourthStageProgress);
		Assert.True(Module1.__onexitbegin_m != null && Module1.__onexitbegin_app_domain != null);
		Assert.True(Module1.perProcessInitialized && Module1.nativeInitialized && Module1.HasDomainHandle());
		Assert.True(Module1.__scrt_is_safe_for_managed_code());
		// Unloading clears both exit lists, the init flags and the domain handle. Running the exit
		// callbacks again leaves the reference count at 0.
		Module1.OnDomainUnload(null, EventArgs.Empty);
		Assert.True(Module1.__onexitbegin_m == null && Module1.__onexitbegin_app_domain == null);
		Assert.False(Module1.perProcessInitialized || Module1.nativeInitialized || Module1.HasDomainHandle());
		Assert.Equal(0, Module1.domainReferenceCount);
		Module1._exit_callback();
		Module1._app_exit_callback();
		Assert.Equal(0, Module1.domainReferenceCount);
		var o = new object();
		Module1.SetDomainHandle(o);
		Assert.Same(o, Module1.GetDomainObject());
		Module1.FreeDomainHandle();
		Assert.Null(Module1.GetDomainObject());
		Guid guid = Guid.NewGuid();
		fixed (byte* p = guid.ToByteArray())
		{
			// ToGuid reads the 16 bytes in Guid.ToByteArray order.
			Assert.Equal(guid, Module1.ToGuid((_GUID*)p));
		}
	}
}
