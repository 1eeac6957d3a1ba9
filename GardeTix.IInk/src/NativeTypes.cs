/*
 * Declares the native types the module works with as empty structs. Those with a Size reserve
 * exactly that many bytes, so they can be stack locals whose fields are read by offset. Those
 * without a Size are used only through pointers. The sizes assume 4-byte pointers: a vector is
 * three pointers in 12 bytes, and an engine string is one pointer in 4.
 */
using System.Runtime.InteropServices;

namespace std
{
	/// <summary>
	/// Matches the 12-byte control blocks the tests build, with the use count at offset 4 and the
	/// weak count at 8.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 12)]
	internal struct _Ref_count_base
	{
	}

	/// <summary>
	/// Wide string: a 16-byte area at offset 0 holds the chars or a heap pointer, the size is at 16
	/// and the capacity at 20.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct ai
	{
	}

	/// <summary>
	/// Byte vector: first, last and end pointers at offsets 0, 4 and 8. Size is last minus first,
	/// and capacity is end minus first.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 12)]
	internal struct aj
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 12)]
	internal struct ak
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 12)]
	internal struct al
	{
	}

	internal struct bb
	{
	}

	/// <summary>
	/// Narrow text: short text sits at offset 0; otherwise offset 0 holds a heap pointer and the
	/// capacity is at 20, which the tests set to 31 for a 32-byte buffer.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct bc
	{
	}

	/// <summary>
	/// Wide chars sit at offset 0 and the size at 16, as the tests write "é€" directly.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct bd
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 12)]
	internal struct be
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct bf
	{
	}

	internal struct bg
	{
	}

	internal struct bh
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct bi
	{
	}

	internal struct bj
	{
	}

	/// <summary>
	/// 64 bytes; PutBackChar reads pointers at offsets 4 and 8 and a mode word at 60.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 64)]
	internal struct bn
	{
	}

	internal struct bp
	{
	}

	internal struct bq
	{
	}

	internal struct br
	{
	}

	internal struct bs
	{
	}

	internal struct bt
	{
	}

	internal struct bu
	{
	}

	internal struct bv
	{
	}

	internal struct bw
	{
		internal struct _Bxty
		{
		}
	}

	internal struct bx
	{
		internal struct _Bxty
		{
		}
	}

	internal struct bz
	{
		internal struct _Bxty
		{
		}
	}

	internal struct ca
	{
	}

	internal struct cb
	{
	}

	internal struct cc
	{
	}

	internal struct cd
	{
	}

	internal struct ce
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct dv
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct dw
	{
	}

	internal struct dx
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct ea
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct ec
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct ef
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct eg
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct eh
	{
	}

	internal struct ei
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 12)]
	internal struct en
	{
	}

	internal struct eo
	{
	}

	internal struct ep
	{
	}

	internal struct eq
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct er
	{
	}

	/// <summary>
	/// Vector of 8-byte ev elements with the same three-pointer layout as aj, so FreeVector can
	/// cast between them.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 12)]
	internal struct eu
	{
	}

	/// <summary>
	/// Shared element: data pointer at offset 0 and control block at 4. A moved-from element holds
	/// 0 at offset 4.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct ev
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct ew
	{
	}

	internal struct ez
	{
	}

	internal struct fa
	{
	}

	internal struct fb
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 12)]
	internal struct fc
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct fe
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 12)]
	internal struct ff
	{
	}

	internal struct fh
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct fi
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct fo
	{
	}

	/// <summary>
	/// Empty tag passed to pick the range overloads.
	/// </summary>
	internal struct forward_iterator_tag
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct fp
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct fq
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct fr
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 12)]
	internal struct fs
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct fu
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct fv
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 12)]
	internal struct fz
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct ga
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 12)]
	internal struct gb
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 12)]
	internal struct gc
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 12)]
	internal struct gd
	{
	}

	internal struct ge
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 92)]
	internal struct gf
	{
	}

	internal struct gh
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 12)]
	internal struct gj
	{
	}

	internal struct gl
	{
	}

	internal struct gm
	{
	}

	internal struct gn
	{
	}

	internal struct go
	{
	}

	internal struct gp
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct gq
	{
	}

	internal struct gr
	{
	}

	internal struct gs
	{
	}

	internal struct gt
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 12)]
	internal struct gu
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct hc
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct hd
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct he
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct hf
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct hg
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct hh
	{
	}

	internal struct hi
	{
	}

	internal struct hj
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct hn
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct ho
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct hp
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 12)]
	internal struct hr
	{
	}

	internal struct hs
	{
	}

	internal struct ht
	{
	}

	internal struct hu
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 12)]
	internal struct hv
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct hx
	{
	}

	internal struct ios_base
	{
	}
}

namespace gardetix.iink
{
	/// <summary>
	/// Holds one pointer to an impl with the reference count at offset 0, the UTF-8 byte length at
	/// 4 and the bytes from 8.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct String
	{
		internal struct StringImpl
		{
		}
	}

	internal enum MimeType
	{
	}

	internal enum EditorError
	{
	}

	internal struct IEditorListener
	{
	}

	internal struct IRenderTarget
	{
	}

	/// <summary>
	/// 40 bytes. InitializePointerEvent sets int 0 to 3, the long at byte 16 to -1 and int 8 to -1;
	/// the other ints the tests check are set to 0.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 40)]
	internal struct PointerEvent
	{
	}
}

namespace gardetix.iink.graphics
{
	/// <summary>
	/// Six doubles forming a row-major affine map: x' = m0·x + m1·y + m2 and y' = m3·x + m4·y + m5.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 48)]
	internal struct Transform
	{
	}

	/// <summary>
	/// Two floats, x then y.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct Point
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct Rectangle
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct Color
	{
	}

	internal struct Style
	{
	}

	internal struct ICanvas
	{
	}

	internal enum LineCap
	{
	}

	internal enum LineJoin
	{
	}

	internal enum FillRule
	{
	}
}

namespace gardetix.iink.text
{
	internal struct IFontMetricsProvider
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct GlyphMetrics
	{
	}
}

namespace gardetix.engine
{
	internal struct CertificatePlatformCallback
	{
	}
}

namespace GardeTix.IInk
{
	internal struct EditorListenerWrapper
	{
	}

	internal struct RenderTargetWrapper
	{
	}

	internal struct ImageDrawerWrapper
	{
	}
}

namespace GardeTix.Certificate
{
	/// <summary>
	/// 4 bytes; wm clears it, and it is freed with size 4.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct CertificateCallback
	{
	}

	internal struct EngineFactoryHelperWpf
	{
	}
}

namespace h
{
	/// <summary>
	/// One 4-byte GCHandle to a Predicate&lt;string&gt;, read by InvokePredicate.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct PredicateWrapper
	{
	}
}

namespace msclr.interop.details
{
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct bk
	{
	}
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct hy
{
}

internal struct _iobuf
{
}

internal struct _s__ThrowInfo
{
}

internal struct __std_exception_data
{
}

internal struct _EXCEPTION_POINTERS
{
}

internal struct type_info
{
}

/// <summary>
/// 16 bytes in the order Guid.ToByteArray produces, as the ToGuid round trip shows.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct _GUID
{
}

/// <summary>
/// InitializeDefaultDomain moves this state from uninitialized to initialized once.
/// </summary>
internal enum __scrt_native_startup_state
{
	uninitialized,
	initialized,
}
