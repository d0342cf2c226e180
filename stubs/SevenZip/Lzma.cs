// Stand-in for the 7-Zip LZMA SDK (SevenZip, SevenZip.Compression.LZMA): the coder calls the code makes, handed on to SharpCompress's LZMA.
using System;
using System.IO;
using SharpCompress.Compressors.LZMA;

namespace SevenZip
{
    public interface ICodeProgress
    {
        void SetProgress(long inSize, long outSize);
    }
}

namespace SevenZip.Compression.LZMA
{
    /// <summary>Raw LZMA with SharpCompress's default properties (the 5 bytes WriteCoderProperties writes).</summary>
    public class Encoder
    {
        private static readonly LzmaEncoderProperties s_Properties = LzmaEncoderProperties.Default;

        public void WriteCoderProperties(Stream outStream)
        {
            var properties = new LzmaStream(s_Properties, false, Stream.Null).Properties;
            outStream.Write(properties, 0, properties.Length);
        }

        /// <summary>Compresses <paramref name="inSize"/> bytes (-1: to the end) of <paramref name="inStream"/>; the end is known from the size, no end marker.</summary>
        public void Code(Stream inStream, Stream outStream, long inSize, long outSize, ICodeProgress progress)
        {
            var lzma = new LzmaStream(s_Properties, false, outStream);
            long start = outStream.Position, done = 0;
            var buffer = new byte[1 << 16];
            while (inSize < 0 || done < inSize)
            {
                int read = inStream.Read(buffer, 0, inSize < 0 ? buffer.Length : (int)Math.Min(buffer.Length, inSize - done));
                if (read <= 0) break;
                lzma.Write(buffer, 0, read);
                done += read;
                progress?.SetProgress(done, outStream.Position - start);
            }
            lzma.Dispose();
        }
    }

    public class Decoder
    {
        private readonly SharpCompress.Compressors.LZMA.Decoder m_Decoder = new SharpCompress.Compressors.LZMA.Decoder();

        public void SetDecoderProperties(byte[] properties) { m_Decoder.SetDecoderProperties(properties); }

        public void Code(Stream inStream, Stream outStream, long inSize, long outSize, ICodeProgress progress)
        {
            m_Decoder.Code(inStream, outStream, inSize, outSize, progress == null ? null : new Progress(progress));
        }

        private sealed class Progress : SharpCompress.Compressors.LZMA.ICodeProgress
        {
            private readonly ICodeProgress m_Progress;
            public Progress(ICodeProgress progress) { m_Progress = progress; }
            public void SetProgress(long inSize, long outSize) { m_Progress.SetProgress(inSize, outSize); }
        }
    }
}
