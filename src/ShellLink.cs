using System;
using System.IO;
using System.Text;

namespace LaUnch
{
	/// <summary>
	/// Reads a shortcut (.lnk) file in the Shell Link binary format: the target's path from the
	/// LinkInfo and the command-line arguments from the string data.
	/// </summary>
	public class ShellLink : IDisposable
	{
		const uint HasLinkTargetIDList = 0x01;
		const uint HasLinkInfo = 0x02;
		const uint IsUnicode = 0x80;

		string targetPath = "";
		string arguments = "";

		public ShellLink(string linkPath)
		{
			using (BinaryReader r = new BinaryReader(File.OpenRead(linkPath)))
			{
				uint headerSize = r.ReadUInt32();
				r.BaseStream.Seek(20, SeekOrigin.Begin);
				uint flags = r.ReadUInt32();
				r.BaseStream.Seek(headerSize, SeekOrigin.Begin);

				if ((flags & HasLinkTargetIDList) != 0)
				{
					ushort idListSize = r.ReadUInt16();
					r.BaseStream.Seek(idListSize, SeekOrigin.Current);
				}

				if ((flags & HasLinkInfo) != 0)
				{
					long start = r.BaseStream.Position;
					uint size = r.ReadUInt32();
					uint infoHeaderSize = r.ReadUInt32();
					uint infoFlags = r.ReadUInt32();
					r.ReadUInt32();
					uint basePathOffset = r.ReadUInt32();
					r.ReadUInt32();
					uint suffixOffset = r.ReadUInt32();
					// VolumeIDAndLocalBasePath: the target is on a local volume.
					if ((infoFlags & 0x01) != 0)
					{
						if (infoHeaderSize >= 0x24)
						{
							uint basePathOffsetUnicode = r.ReadUInt32();
							uint suffixOffsetUnicode = r.ReadUInt32();
							targetPath = ReadString(r, start + basePathOffsetUnicode, Encoding.Unicode)
								+ ReadString(r, start + suffixOffsetUnicode, Encoding.Unicode);
						}
						else
						{
							targetPath = ReadString(r, start + basePathOffset, Encoding.Default)
								+ ReadString(r, start + suffixOffset, Encoding.Default);
						}
					}
					r.BaseStream.Seek(start + size, SeekOrigin.Begin);
				}

				// The string data: name, relative path, working folder, arguments, icon location,
				// each present only when its flag (0x04 to 0x40) is set.
				Encoding enc = (flags & IsUnicode) != 0 ? Encoding.Unicode : Encoding.Default;
				for (uint f = 0x04; f <= 0x20; f <<= 1)
				{
					if ((flags & f) == 0)
						continue;
					int count = r.ReadUInt16();
					byte[] chars = r.ReadBytes(enc == Encoding.Unicode ? count * 2 : count);
					if (f == 0x20)
						arguments = enc.GetString(chars);
				}
			}
		}

		/// <summary>
		/// Reads a null-terminated string at the given position of the file.
		/// </summary>
		private static string ReadString(BinaryReader r, long position, Encoding enc)
		{
			r.BaseStream.Seek(position, SeekOrigin.Begin);
			int unit = enc == Encoding.Unicode ? 2 : 1;
			MemoryStream buf = new MemoryStream();
			while (true)
			{
				byte[] c = r.ReadBytes(unit);
				if (c.Length < unit || (c[0] == 0 && c[unit - 1] == 0))
					break;
				buf.Write(c, 0, unit);
			}
			return enc.GetString(buf.ToArray());
		}

		public string TargetPath { get { return targetPath; } }
		public string Arguments { get { return arguments; } }

		public void Dispose()
		{
		}
	}
}
