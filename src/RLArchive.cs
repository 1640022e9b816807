/*
 * Extracts and creates zip-format rlarp archives using the java.io and java.util.zip stream
 * classes. Extraction walks the entries in order, skips directory entries, and rejects any entry
 * whose path resolves outside the target folder. It then recreates each file's subfolder and
 * copies the bytes. Compression lists every file under a folder recursively and writes each as a
 * deflated entry named by its path relative to that folder. Both methods log start and end through
 * EllerenException, report failures through it rather than throwing, return false on failure, and
 * close their streams in a finally block.
 */
using System;
using System.IO;
using System.IO.Compression;
using java.io;
using java.util.zip;
using RenteLio.ComConst;
using RenteLio.EllerenExcept;
using RenteLio.Properties;

namespace RenteLio
{
    namespace Archive
    {
        /// <summary>
        /// プロファイル解答処理クラス
        /// </summary>
        public class RLArchive
        {
            /// <summary>
            /// コンストラクタ
            /// </summary>
            public RLArchive()
            {
            }


            /// <summary>
            /// 指定したrlarpファイルを解凍する
            /// </summary>
            /// <remarks>
            /// <processflow>
            ///   <process>解凍処理</process>
            /// </processflow>
            /// </remarks>
            /// <param name="rlarpFile">圧縮ファイルパス</param>
            /// <param name="saveFolder">解凍処理を行ったパス</param> 
            /// <returns>true:正常処理 false:異常</returns>
            public static bool UnCompress_rlarp(string rlarpFile, string saveFolder)
            {
                // Lets callers ignore the extracted name; the ref overload does all the work.
                string unCompressName = null;
                return UnCompress_rlarp(rlarpFile, saveFolder, ref unCompressName);
            }


            /// <summary>
            /// 指定したrlarpファイルを解凍する
            /// </summary>
            /// <remarks>
            /// <processflow>
            ///   <process>解凍処理</process>
            /// </processflow>
            /// </remarks>
            /// <param name="rlarpFile">圧縮ファイルパス</param>
            /// <param name="saveFolder">解凍処理を行ったパス</param>
            /// <param name="unCompressName">解凍先フォルダ名</param>                 
            /// <returns>true:正常処理 false:異常</returns>
            public static bool UnCompress_rlarp(string rlarpFile, string saveFolder, ref string unCompressName)
            {
                bool result = false;
                java.io.FileInputStream fis = null;
                java.util.zip.ZipInputStream zis = null;
                java.io.FileOutputStream fos = null;

                // 解凍した製品名
                string entryFileName = null;

                // Created before the try so the finally block can log the end even when opening
                // the archive fails.
                EllerenException ellerenException = new EllerenException(Resource.CLS_METHOD_UNCOMPRESS_RLARP);


                try
                {
                    // ログ出力
                    ellerenException.NtLogOut(1, Resource.C_LOG_START);

                    // 指定したrlarpファイルを取得して、展開予定先を作成する
                    fis = new java.io.FileInputStream(rlarpFile);
                    zis = new java.util.zip.ZipInputStream(fis);

                    // ファイルを展開する
                    ZipEntry zipEntry;
                    // getNextEntry returns null after the last entry and otherwise positions the
                    // stream at that entry's data, which the inner read loop consumes.
                    while ((zipEntry = zis.getNextEntry()) != null)
                    {
                        // フォルダの場合は次のファイルを調査する
                        if (zipEntry.isDirectory())
                            continue;

                        // ファイル操作に備える
                        entryFileName = Path.GetFileName(zipEntry.getName());
                        // The entry's directory part is placed under saveFolder. For example,
                        // entry "a/b.icc" with saveFolder "C:\out" gives tempFolder "C:\out\a" and
                        // savePath "C:\out\a\b.icc".
                        string tempFolder = Path.Combine(saveFolder, Path.GetDirectoryName(zipEntry.getName()));
                        string savePath = Path.Combine(tempFolder, entryFileName);
                        // Checked before CreateDirectory so no folder is made outside saveFolder
                        // for an entry such as "../x".
                        if (!IsInsideFolder(saveFolder, savePath))
                        {
                            // Caught by the general catch below, so the method shows a dialog and
                            // returns false. Files from earlier entries stay on disk.
                            throw new System.IO.InvalidDataException("Invalid entry path: " + zipEntry.getName());
                        }
                        Directory.CreateDirectory(tempFolder);

                        // 解凍
                        fos = new java.io.FileOutputStream(savePath);

                        // Java streams use signed bytes, hence sbyte rather than byte.
                        sbyte[] buffer = new sbyte[8192];

                        int len;
                        // zis.read returns -1 at the end of the current entry, which ends the copy
                        // for that file.
                        while ((len = zis.read(buffer, 0, buffer.Length)) > 0)
                        {
                            fos.write(buffer, 0, len);
                        }

                        fos.close();
                        // Cleared after closing so the finally block does not close this stream a
                        // second time.
                        fos = null;		// NullPointerかの判断に使用する
                    }

                    // 後処理
                    // 製品名返却
                    unCompressName = entryFileName;
                    // unCompressName holds the file name of the last file entry extracted, or null
                    // when the archive has only directory entries or none.
                    result = true;
                }catch(EllerenException me)
                {
                    // A EllerenException reports itself. Other exceptions go through the local
                    // instance and show a dialog.
                    me.NtOutwithMode();

                }catch (System.Exception e)
                {
                    ellerenException.SetParameter(e.Message);
                    ellerenException.NtErrOutWithDialog();
                }
                finally
                {
                    // Streams close in the reverse order of opening. fos is non-null here only if
                    // a failure came in the middle of writing an entry.
                    if (fos != null) fos.close();
                    if (zis != null) zis.close();
                    if (fis != null) fis.close();

                    // Runs on success and failure alike, so every start log has a matching end
                    // log.
                    ellerenException.NtLogOut(1, Resource.C_LOG_END);
                }


                return result;
            }


            /// <summary>
            /// 指定したパスが展開先フォルダ内にあるかを判定する
            /// </summary>
            private static bool IsInsideFolder(string baseFolder, string path)
            {
                // A null or empty base means the current directory. The trailing separator stops
                // "C:\out" from matching "C:\output\x".
                string root = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder);
                if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    root += Path.DirectorySeparatorChar;
                }
                // GetFullPath resolves "." and ".." segments before the comparison, which ignores
                // case.
                return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
            }



            /// <summary>
            /// 指定したrlarpファイルを圧縮する
            /// </summary>
            /// <remarks>
            /// <processflow>
            ///   <process>解凍処理</process>
            /// </processflow>
            /// </remarks>
            /// <param name="rlarpFile">解凍ファイルパス</param>
            /// <param name="compressFolder">解凍処理を行ったパス</param>
            /// <returns>true:正常処理 false:異常</returns>
            public static bool Compress_rlarp(string rlarpFile, string compressFolder)
            {
                // 戻り値
                bool result = false;

                string tmpzip = null;

                java.io.FileOutputStream fos = null;
                java.util.zip.ZipOutputStream zos = null;
                java.io.FileInputStream fis = null;

                EllerenException ellerenException = new EllerenException(Resource.CLS_METHOD_COMPRESS_RLARP);

                try
                {
                    ellerenException.NtLogOut(1, Resource.C_LOG_START);

                    // ZIPファイルを作成するソースファイルを列挙
                    string[] files = Directory.GetFiles(compressFolder, "*", SearchOption.AllDirectories);

                    // 出力ファイル作成
                    fos = new java.io.FileOutputStream(rlarpFile);
                    // The file list is read before the output is opened, so a missing
                    // compressFolder fails before rlarpFile is created or truncated.
                    zos = new java.util.zip.ZipOutputStream(fos);

                    // 相対パス取得のためにﾊﾟｽに￥をつける
                    tmpzip = compressFolder + Resource.RLARP_SPLIT;

                    // ファイルごとに圧縮処理を行います。
                    foreach (string path in files)
                    {

                        // 相対パスを取得して拡張子を変更する
                        Uri u1 = new Uri(tmpzip), u2 = new Uri(path);
                        // MakeRelativeUri gives the path relative to the base built from
                        // compressFolder, escaped as a URI. UnescapeDataString turns sequences
                        // such as %20 back into characters.
                        string fileNameInEntry = Uri.UnescapeDataString(u1.MakeRelativeUri(u2).ToString());
                        // Every RLARP_SPLIT in the entry name is replaced with RLARP_SPLIT_DEL.
                        fileNameInEntry = fileNameInEntry.Replace(Resource.RLARP_SPLIT, Resource.RLARP_SPLIT_DEL);

                        // ファイルを開させる
                        ZipEntry ze = new ZipEntry(fileNameInEntry);
                        // DEFLATED entries let ZipOutputStream work out the size and CRC itself
                        // while writing.
                        ze.setMethod(java.util.zip.ZipEntry.DEFLATED);
                        zos.putNextEntry(ze);

                        fis = new java.io.FileInputStream(path);

                        // ストリームの書込み
                        sbyte[] buf = new sbyte[8192];
                        int read;
                        while ((read = fis.read(buf, 0, buf.Length)) > 0)
                        {
                            zos.write(buf, 0, read);
                        }
                        fis.close();
                        fis = null;		// NullPointerかの判断に使用する

                        // Each putNextEntry needs this closeEntry before the next entry starts.
                        zos.closeEntry();
                    }
                    // Set only after every file has been written; any failure leaves it false.
                    result = true;
                }catch(EllerenException me)
                {
                    me.NtOutwithMode();
                }
                catch (System.Exception e)
                {
                    ellerenException.SetParameter(e.Message);
                    ellerenException.NtErrOutWithDialog();
                }
                finally
                {
                    if (fis != null) fis.close();
                    if (zos != null) zos.close();
                    if (fos != null) fos.close();

                    // Logged after the streams close, on both paths.
                    ellerenException.NtLogOut(1, Resource.C_LOG_END);
                }

                return result;
            }       // Compress_rlarp
        }
    }
}
