/*
 * Runs the module's helpers from the command line, one after another. It writes a registry number
 * under NAME, prints it as read back and deletes it. It stores the current number through a
 * certificate callback and prints TEXT's UTF-8 byte length as an engine string. It maps point (X,
 * Y) through a fixed transform and prints how many elements are left after COUNT shared elements
 * are pushed into a vector.
 */
using System;
using System.Globalization;
using GardeTix.Certificate;

internal static unsafe class Program
{
	private static void Main(string[] args)
	{
		if (args.Length != 6)
		{
			Console.Error.WriteLine("usage: NAME NUMBER TEXT X Y COUNT");
			Environment.Exit(2);
		}
		CertificateCallback* callback = (CertificateCallback*)Module1.CreateCertificateCallback(null);
		Module1.WriteRegistryNumber(callback, args[0], long.Parse(args[1]));
		Console.WriteLine(Module1.ReadRegistryValue(callback, args[0]));
		Module1.DeleteRegistryValue(callback, args[0]);
		Module1.StoreCurrentNumber(callback);
		Console.WriteLine(Module1.GetLocalDataFolder());
		Module1.delete(callback, 4u);

		std.ai text;
		Module1.InitializeString((std.bd*)&text);
		fixed (char* p = args[2])
		{
			Module1.AssignWideString(&text, p, (uint)args[2].Length);
		}
		gardetix.iink.String s;
		Module1.CreateString(&s, (std.bd*)&text);
		// The string impl holds its UTF-8 byte length at offset 4, so for example "é€" prints 5.
		Console.WriteLine(*(int*)(*(int*)&s + 4));
		Module1.DestroyString(&s);

		// Row-major affine map x' = 2x + 0y + 10, y' = 0x + 2y + 20, so X=1, Y=2 prints "12 24".
		double* m = stackalloc double[6] { 2, 0, 10, 0, 2, 20 };
		gardetix.iink.graphics.Point point;
		Module1.ApplyTransform((gardetix.iink.graphics.Transform*)m, &point, float.Parse(args[3], CultureInfo.InvariantCulture), float.Parse(args[4], CultureInfo.InvariantCulture));
		Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} {1}", *(float*)&point, *((float*)&point + 1)));

		std.eu vector = default(std.eu);
		for (int i = int.Parse(args[5]); i > 0; i--)
		{
			int* block = (int*)Module1.@new(16u);
			// Words 1 and 2 of the block are the use and weak counts. The element's data half
			// points 12 bytes in, past that header, and its control half points at the block.
			block[1] = 1;
			block[2] = 1;
			std.ev ev;
			*(int*)&ev = (int)(block + 3);
			*((int*)&ev + 1) = (int)block;
			Module1.PushBack(&vector, &ev);
		}
		// End minus begin, divided by the 8-byte element size, gives the element count; a COUNT of
		// zero or less prints 0.
		Console.WriteLine((*((int*)&vector + 1) - *(int*)&vector) / 8);
		Module1.DestroyVector(&vector);
	}
}
