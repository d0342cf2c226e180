/*
 * Compresses and decompresses single files with the SevenZip LZMA coder. The file layout is five
 * bytes of coder properties, an eight-byte original length, then the compressed data. Each public
 * method packs its arguments into a FileChangeInfo and calls a private worker that takes an
 * object. The async versions run that worker on a new thread and poll it from a coroutine, passing
 * on progress each frame. Errors are logged, not thrown, so a caller cannot tell a failed run from
 * a finished one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using UnityEngine;

namespace com.bribevex.Common
{
    /// <summary>
    /// Bundles the arguments so they fit the single object parameter of ParameterizedThreadStart.
    /// </summary>
    public class FileChangeInfo
    {
        public string InPath;
        public string OutPath;
        public ProgressDelegate ProgressDelegate;
    }

    public class LZMAFile
    {

        #region Compress

        /// <summary>
        /// The worker thread writes progress into two captured locals. The coroutine hands the
        /// latest pair to progress once per frame, so progress runs on the coroutine's thread, not
        /// the worker's, and may skip intermediate values.
        /// </summary>
        public static System.Collections.IEnumerator CompressAsync(string inpath, string outpath, ProgressDelegate progress)
        {
            //开线程压缩
            System.Threading.Thread thread = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(LZMAFile.Compress));
            long tempProcessSize = 0;
            long tempSize = 0;
            //加方法
            ProgressDelegate mProgressDelegate = new ProgressDelegate((long processSize, long size) =>
            {
                tempProcessSize = processSize;
                tempSize = size;
            });
            FileChangeInfo info = new FileChangeInfo();
            info.InPath = inpath;
            info.OutPath = outpath;
            info.ProgressDelegate = mProgressDelegate;
            thread.Start(info);
            // Loops until the worker ends, whether it finished or failed. The extra yield after
            // the loop delays completion by one more frame.
            while (thread.IsAlive)//对线程状态进行检查
            {
                yield return null;
                if (progress != null)
                    progress(tempProcessSize, tempSize);
            }
            yield return null;
        }

        /// <summary>
        /// 压缩
        /// </summary>
        [IFix.Core.IDTag(1)]
        public static void Compress(string inpath, string outpath, ProgressDelegate progress)
        {
            FileChangeInfo info = new FileChangeInfo();
            info.InPath = inpath;
            info.OutPath = outpath;
            info.ProgressDelegate = progress;
            Compress((System.Object)info);
        }

        [IFix.Core.IDTag(0)]
        private static void Compress(System.Object obj)
        {
            FileChangeInfo info = (FileChangeInfo)obj;
            string inpath = info.InPath;
            string outpath = info.OutPath;

            // Progress reporting is optional: with a null delegate the coder gets a null
            // ICodeProgress, and no CodeProgress is built around the null.
            SevenZip.ICodeProgress codeProgress = null;
            if (info.ProgressDelegate != null)
            {
                codeProgress = new CodeProgress(info.ProgressDelegate);
            }

            try
            {
                // Creates the output folder first, so FileMode.Create does not fail because a
                // directory is missing.
                PathUtils.DirectoryCreate(Path.GetDirectoryName(outpath), true);
                SevenZip.Compression.LZMA.Encoder encoder = new SevenZip.Compression.LZMA.Encoder();//编码
                using (FileStream readStream = new FileStream(inpath, FileMode.Open))
                using (FileStream writeStream = new FileStream(outpath, FileMode.Create))
                {
                    encoder.WriteCoderProperties(writeStream);
                    // BitConverter writes the length in the machine's byte order, and DeCompress
                    // reads it back with BitConverter.ToInt64 in the same position, right after
                    // the properties.
                    writeStream.Write(BitConverter.GetBytes(readStream.Length), 0, 8);
                    encoder.Code(readStream, writeStream, readStream.Length, -1, codeProgress);
                    writeStream.Flush();
                    writeStream.Close();
                    readStream.Close();
                }
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }
        #endregion

        #region DeCompress

        public static System.Collections.IEnumerator DeCompressAsync(string inpath, string outpath, ProgressDelegate progress)
        {
            //开线程解压
            System.Threading.Thread thread = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(LZMAFile.DeCompress));
            long tempProcessSize = 0;
            long tempSize = 0;
            //加方法
            ProgressDelegate mProgressDelegate = new ProgressDelegate((long processSize, long size) =>
            {
                tempProcessSize = processSize;
                tempSize = size;
            });
            FileChangeInfo info = new FileChangeInfo();
            info.InPath = inpath;
            info.OutPath = outpath;
            info.ProgressDelegate = mProgressDelegate;
            thread.Start(info);
            while (thread.IsAlive)//对线程状态进行检查
            {
                yield return null;
                if (progress != null)
                    progress(tempProcessSize, tempSize);
            }
            yield return null;
        }

        /// <summary>
        /// 解压
        /// </summary>
        [IFix.Core.IDTag(1)]
        public static void DeCompress(string inpath, string outpath, ProgressDelegate progress)
        {
            FileChangeInfo info = new FileChangeInfo();
            info.InPath = inpath;
            info.OutPath = outpath;
            info.ProgressDelegate = progress;
            DeCompress((System.Object)info);
        }

        [IFix.Core.IDTag(0)]
        private static void DeCompress(System.Object obj)
        {
            FileChangeInfo info = (FileChangeInfo)obj;
            string inpath = info.InPath;
            string outpath = info.OutPath;

            SevenZip.ICodeProgress codeProgress = null;
            if (info.ProgressDelegate != null)
            {
                codeProgress = new CodeProgress(info.ProgressDelegate);
            }

            try
            {
                PathUtils.DirectoryCreate(Path.GetDirectoryName(outpath), true);
                SevenZip.Compression.LZMA.Decoder decoder = new SevenZip.Compression.LZMA.Decoder();//解码
                using (FileStream readStream = new FileStream(inpath, FileMode.Open))
                using (FileStream writeStream = new FileStream(outpath, FileMode.Create))
                {
                    // Reads the header in the order Compress wrote it: five property bytes, then
                    // the eight-byte length. For a 1,000-byte original file, oldLength comes out
                    // as 1000.
                    byte[] properties = new byte[5];
                    readStream.Read(properties, 0, properties.Length);
                    byte[] b = new byte[8];
                    readStream.Read(b, 0, b.Length);
                    long oldLength = System.BitConverter.ToInt64(b, 0);
                    decoder.SetDecoderProperties(properties);
                    // oldLength is the output size, so decoding stops once that many bytes have
                    // been written.
                    decoder.Code(readStream, writeStream, readStream.Length, oldLength, codeProgress);
                    writeStream.Flush();
                    writeStream.Close();
                    readStream.Close();
                }
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
            }
        }
        #endregion
    }
}
