/*
 * Encrypts and decrypts strings with RijndaelManaged, and moves a value from one key set to
 * another. CodeString picks a seed pair by procFlg and adjusts two integers through
 * CreateCodeNumber. It passes those integers and the seeds to NtComDllCtrl.GetCodeInfo, then reads
 * the two StringBuilders as key and IV text. GetCreateKeyCode folds that text into byte arrays,
 * and CodeString either turns UTF-8 text into Base64 ciphertext or turns Base64 back into text.
 * EncryParam2NW decrypts a CODE_FLG3_PARAM ciphertext and re-encrypts it under CODE_FLG1_NW, and
 * the three-argument DecryNW2Param does the reverse. The bool-returning routines catch errors, log
 * them through EllerenException and return false.
 */
using System;
using System.IO;
using System.Text;

using System.Security.Cryptography;
using RenteLio.ComConst;
using RenteLio.EllerenExcept;
using RenteLio.Properties;

namespace RenteLio.Code
{
    public class CodeCtrl
    {
        public CodeCtrl()
        {
        }

        /// <summary>
        /// With IsEncrypt true, inString is plain text that is encoded as UTF-8, encrypted and
        /// returned as Base64. With false, inString must be Base64 ciphertext, and the decrypted
        /// bytes come back as UTF-8 text. On any failure the method returns false and outString
        /// stays null, because outString is cleared before the try block.
        /// </summary>
        public static bool CodeString(bool IsEncrypt, int procFlg, string inString, out string outString)
        {
            bool bRetVal = false;		//リターン情報
            string sSeedKey;
            string sSeedIv;
            string paraStr_H;
            byte[] byteStr;
            int create_code1;	//暗号、復号の計算に使用
            int create_code2;	//暗号、復号の計算に使用

            byte[] outstreambuf = null;

            // The same exception object is configured and thrown at each validation failure, so
            // the EllerenException catch below handles it and the finally block still logs the
            // exit.
            EllerenException mie = new EllerenException(RenteLio.Properties.Resource.a.pm());
            outString = null;
            try
            {
                //呼び出しログ(入口)
                mie.NtLogOut(1, RenteLio.Properties.Resource.a.fo());

                // The entry log text records the direction and the procFlg value as decimal text.
                if (IsEncrypt)
                {
                    paraStr_H = RenteLio.Properties.Resource.a.pn()
                        + RenteLio.Properties.Resource.a.po() + Convert.ToString(procFlg);
                }
                else
                {
                    paraStr_H = RenteLio.Properties.Resource.a.pp()
                        + RenteLio.Properties.Resource.a.po() + Convert.ToString(procFlg);
                }
                mie.NtLogOut(2, paraStr_H);

                //引数OBJをヌルチェック
                if (inString == null || inString.Length == 0 || inString.CompareTo("") == 0)
                {
                    //Err出力(情報格納Object,入力パラメータ文字列,出力Mode指定,ERROR)
                    mie.SetParameter(EllerenException.OUT_MODE_ERROUT, RenteLio.Properties.Resource.a.pq());
                    // Null or empty input is rejected before any decoding, so the method returns
                    // false through the EllerenException catch.
                    throw mie;
                }

                if (IsEncrypt)
                {	/* 文字から認証用に変換 */
                    byteStr = Encoding.UTF8.GetBytes(inString);
                }
                else
                {	/* 認証用から文字に変換 */
                    // Invalid Base64 raises FormatException here, which goes to the general catch
                    // and its dialog path rather than to NtOutwithMode.
                    byteStr = System.Convert.FromBase64String(inString);
                }

                /* 演算用文字列の生成 */
                System.Text.StringBuilder sb_key = new System.Text.StringBuilder(AbComConst.CODE_MAX_KEY_SIZE);
                // These capacities only presize the builders and do not cap their length; longer
                // text is folded down later by GetCreateKeyCode.
                System.Text.StringBuilder sb_iv = new System.Text.StringBuilder(AbComConst.CODE_MAX_IV_SIZE);
                // Any procFlg other than CODE_FLG1_NW or CODE_FLG2_KEY uses the third seed pair.
                // To rebuild the same key, decryption passes the same procFlg that encryption
                // used, since procFlg picks the seeds here and is also given to GetCodeInfo.
                if (procFlg == AbComConst.CODE_FLG1_NW)
                {
                    sSeedKey = AbComConst.CODE_SEED_KEY1;
                    sSeedIv = AbComConst.CODE_SEED_IV1;
                }
                else if (procFlg == AbComConst.CODE_FLG2_KEY)
                {
                    sSeedKey = AbComConst.CODE_SEED_KEY2;
                    sSeedIv = AbComConst.CODE_SEED_IV2;
                }
                else
                {
                    sSeedKey = AbComConst.CODE_SEED_KEY3;
                    sSeedIv = AbComConst.CODE_SEED_IV3;
                }

                /* bit演算用の値を取得 */
                create_code1 = AbComConst.NT_SEC_KEY_CODE_A;
                create_code2 = AbComConst.NT_SEC_KEY_CODE_B;

                // Key generation here always goes through the NT_SEC_KEY_CREATE_CREATE branch of
                // CreateCodeNumber, so only that branch's adjustment of the starting numbers
                // matters.
                CreateCodeNumber(AbComConst.NT_SEC_KEY_CREATE_CREATE, ref create_code1, ref create_code2);

                // An NT_FAILED result stops the method before any key is built; otherwise sb_key
                // and sb_iv are read below as the key and IV text.
                if (( NtComDll.NtComDllCtrl.GetCodeInfo(create_code1, create_code2, procFlg, sSeedKey, sSeedIv, sb_key, sb_iv)
                    == AbComConst.NT_FAILED))
                {
                    // sSeedKey is reused to hold the error text, because the seed is no longer
                    // needed at this point.
                    sSeedKey = RenteLio.Properties.Resource.a.pr();
                    mie.SetParameter(EllerenException.OUT_MODE_ERROUT, sSeedKey);
                    throw mie;
                }

                /* キー、IVを演算用の値から生成 */
                RijndaelManaged rijndael = new RijndaelManaged();
                // RijndaelManaged defaults to a 256-bit key and a 128-bit block, so the text is
                // sized to 32 and 16 bytes. Reading Key and IV here only supplies those lengths
                // before the values are replaced; the default CBC mode with PKCS7 padding applies.
                rijndael.Key = GetCreateKeyCode(Encoding.UTF8.GetBytes(sb_key.ToString()), rijndael.Key.Length);
                rijndael.IV = GetCreateKeyCode(Encoding.UTF8.GetBytes(sb_iv.ToString()), rijndael.IV.Length);

                MemoryStream ms = new MemoryStream();
                try
                {
                    if (IsEncrypt)
                    {
                        //文字から認証用に変換
                        using (CryptoStream cs = new CryptoStream(ms, rijndael.CreateEncryptor(), CryptoStreamMode.Write))
                        {
                            cs.Write(byteStr, 0, byteStr.Length);
                            // FlushFinalBlock writes the padded last block, so ToArray must come
                            // after it or the output would lack the final block.
                            cs.FlushFinalBlock();
                            outstreambuf = ms.ToArray();
                        }
                    }
                    else
                    {
                        //認証用から文字に変換
                        using (CryptoStream cs = new CryptoStream(ms, rijndael.CreateDecryptor(), CryptoStreamMode.Write))
                        {
                            cs.Write(byteStr, 0, byteStr.Length);
                            // On decryption, FlushFinalBlock checks and strips the padding. A
                            // wrong key or damaged ciphertext usually makes it throw
                            // CryptographicException, which the general catch handles.
                            cs.FlushFinalBlock();
                            outstreambuf = ms.ToArray();
                        }
                    }
                }
                finally
                {
                    // Disposing the CryptoStream also closes ms; this Dispose covers an exception
                    // raised before the using block starts or finishes.
                    if (ms != null)
                    {
                        ms.Dispose();
                    }
                }

                if (IsEncrypt)
                {
                    // A 5-byte UTF-8 input pads to one 16-byte block, and that block encodes as 24
                    // Base64 characters.
                    outString = Convert.ToBase64String(outstreambuf);
                }
                else
                {
                    // Decoding assumes the plaintext was UTF-8, which matches the encryption
                    // branch.
                    outString = Encoding.UTF8.GetString(outstreambuf);
                }

                bRetVal = true;
            }
            catch (EllerenException eme)
            {
                // Exceptions thrown above as mie arrive here with their parameters already set,
                // and the method then returns false.
                eme.NtOutwithMode();
            }
            catch (System.Exception e)
            {
                // Any other exception lands here and is recorded with its message, for example
                // FormatException, CryptographicException or an error from CreateCodeNumber.
                mie.SetParameter(e.Message);
                mie.NtErrOutWithDialog();                   //ダイアログ表示と例外エラー情報ファイル出力
            }
            finally
            {
                //呼び出しログ(出口)
                mie.NtLogOut(1, RenteLio.Properties.Resource.a.fq());
            }
            return bRetVal;
        }

        /// <summary>
        /// Returns exactly by bytes. If keycode fits, it is copied in and the remaining slots stay
        /// zero; if it is longer, its bytes are XORed cyclically into the output.
        /// </summary>
        private static byte[] GetCreateKeyCode(byte[] keycode, int by)
        {
            byte[] outbyte = new byte[by];
            int index = 0;

            if (keycode.Length <= by)
            {
                for (int i = 0; i < keycode.Length; i++)
                {
                    outbyte[i] = keycode[i];
                }
            }
            else
            {
                for (int i = 0; i < keycode.Length; i++)
                {
                    // The output starts zeroed, so the first pass copies. For by 4 and keycode
                    // {1,2,3,4,5,6}, 5 folds into slot 0 (1^5=4) and 6 into slot 1 (2^6=4), giving
                    // {4,4,3,4}.
                    outbyte[index] = (byte)(outbyte[index] ^ keycode[i]);
                    // index wraps to 0 after the last slot, so byte i of keycode lands in slot i
                    // mod by.
                    if (++index >= outbyte.Length)
                    {
                        index = 0;
                    }
                }
            }

            return outbyte;
        }

        //----------------------------------
        // tag			： チェック対象文字列
        // password		：比較用文字列
        //
        // チェック対象文字列が空でなく、比較用文字列と異なればTRUE 返す
        //----------------------------------
        private static bool CheckKeyString(string tag, string password)
        {
            bool bRetVal = false;
            EllerenException mie = new EllerenException(RenteLio.Properties.Resource.a.pd());
            try
            {
                //呼び出しログ(入口)
                mie.NtLogOut(1, RenteLio.Properties.Resource.a.fo());

                // CompareTo is a culture-sensitive comparison, so "equal" means it returns 0. A
                // null password compares as different, so any non-empty tag then passes.
                if (tag == null || tag.Length == 0 || tag.CompareTo(password) == 0)
                {
                    bRetVal = false;
                }
                else
                {
                    bRetVal = true;
                }
            }
            catch (EllerenException eme)
            {
                eme.NtOutwithMode();
            }
            catch (System.Exception e)
            {
                mie.SetParameter(e.Message);
                mie.NtErrOutWithDialog();                   //ダイアログ表示と例外エラー情報ファイル出力
            }
            finally
            {
                //呼び出しログ(出口)
                mie.NtLogOut(1, RenteLio.Properties.Resource.a.fq());
            }
            return bRetVal;
        }

        /*******************************************************/
        /* 暗号鍵生成の共通関数											*/
        /*******************************************************/
        public static void CreateCodeNumber(int procID, ref int key1Number, ref int key2Number)
        {
            // Changes both ref numbers in place according to procID. CREATE adds to key1 and
            // divides key2, PRN subtracts and divides, and CUT subtracts and multiplies. WIN
            // multiplies and adds to key1 and multiplies key2.
            string addNum;
            string prnNum1;
            string prnNum2;
            string cutNum1;
            string cutNum2;
            string winNum1;
            string winNum2;
            string win_add1 = RenteLio.Properties.Resource.a.fm();
            string win_add2 = RenteLio.Properties.Resource.a.pl();

            // These strings are parsed as base-10 integers below. A non-numeric value raises
            // FormatException and a zero divisor raises DivideByZeroException; this method catches
            // neither.
            addNum = RenteLio.Properties.Resource.a.pe();

            prnNum1 = RenteLio.Properties.Resource.a.pf();
            prnNum2 = RenteLio.Properties.Resource.a.pg();

            cutNum1 = RenteLio.Properties.Resource.a.ph();
            cutNum2 = RenteLio.Properties.Resource.a.pi();

            winNum1 = RenteLio.Properties.Resource.a.pj();
            winNum2 = RenteLio.Properties.Resource.a.pk();

            /* 演算用文字列の生成 */
            if (procID == AbComConst.NT_SEC_KEY_CREATE_CREATE)
            {	//暗号化
                key1Number = key1Number + Convert.ToInt32(addNum, 10);
                // Integer division truncates, so 17 / 5 gives 3, and different key2 inputs can
                // yield the same result.
                key2Number = key2Number / Convert.ToInt32(prnNum1, 10);
            }
            else if (procID == AbComConst.NT_SEC_KEY_CREATE_PRN)
            {	//印刷
                key1Number = key1Number - Convert.ToInt32(prnNum2, 10);
                key2Number = key2Number / Convert.ToInt32(cutNum1, 10);
            }
            else if (procID == AbComConst.NT_SEC_KEY_CREATE_CUT)
            {	//切出
                key1Number = key1Number - Convert.ToInt32(cutNum2, 10);
                // Unless the project compiles with overflow checking, an overflowing product wraps
                // around instead of throwing.
                key2Number = key2Number * Convert.ToInt32(winNum1, 10);
            }
            else if (procID == AbComConst.NT_SEC_KEY_CREATE_WIN)
            {	//最小化
                key1Number = key1Number * Convert.ToInt32(winNum2, 10);
                key1Number = key1Number + Convert.ToInt32(win_add1, 10);
                key2Number = key2Number * Convert.ToInt32(win_add2, 10);
            }
            else
            {
                // An unknown procID zeroes both numbers rather than leaving them unchanged.
                key1Number = 0;
                key2Number = 0;
            }
        }

        /// <summary>
        /// パラメータクラス生成時に呼び出し、パラメータ情報の暗号化を行う関数
        /// </summary>
        /// <param name="inputStr">入力パラメータ</param>
        /// <param name="inputSetInit">比較用文字列</param>
        /// <param name="output">出力文字列</param>
        /// <returns>true 成功時 false 失敗時</returns>
        public static bool EncryParam2NW(string inputStr, string inputSetInit, ref string output)
        {
            bool bRetVal = false;		//リターン情報
            string base64CheckString = null;

            EllerenException mie = new EllerenException(RenteLio.Properties.Resource.a.pc());
            try
            {
                //呼び出しログ(入口)
                mie.NtLogOut(1, RenteLio.Properties.Resource.a.fo());

                // output is cleared first, so it is null on every failure path; CodeString also
                // nulls its out argument when it fails.
                output = null;

                // Rejects an empty inputStr, or one whose CompareTo with inputSetInit returns 0,
                // before any decryption.
                if (CheckKeyString(inputStr, inputSetInit) == false)
                {
                    mie.SetParameter(EllerenException.OUT_MODE_ERROUT, RenteLio.Properties.Resource.a.pa());
                    throw mie;
                }

                // inputStr must already be Base64 ciphertext under CODE_FLG3_PARAM. Its decrypted
                // text, not the raw input, is what gets re-encrypted under CODE_FLG1_NW below.
                if (CodeString(false, AbComConst.CODE_FLG3_PARAM, inputStr, out base64CheckString) == false)
                {
                    mie.SetParameter(EllerenException.OUT_MODE_ERROUT, RenteLio.Properties.Resource.a.pb());
                    throw mie;
                }

                if (CodeString(true, AbComConst.CODE_FLG1_NW, base64CheckString, out output) == false)
                {
                    mie.SetParameter(EllerenException.OUT_MODE_ERROUT, RenteLio.Properties.Resource.a.oy());
                    throw mie;
                }

                bRetVal = true;

            }
            catch (EllerenException eme)
            {
                eme.NtOutwithMode();
            }
            catch (System.Exception e)
            {
                mie.SetParameter(e.Message);
                mie.NtErrOutWithDialog();                   //ダイアログ表示と例外エラー情報ファイル出力
            }
            finally
            {
                mie.NtLogOut(1, RenteLio.Properties.Resource.a.fq());
            }
	        return bRetVal;
        }

        /// <summary>
        /// パラメータクラス生成時に呼び出し、パラメータ情報の復号を行う関数
        /// </summary>
        /// <param name="inputStr">入力パラメータ</param>
        /// <param name="outputDecry">復号文字列を代入する文字列変数</param>
        /// <returns>true 成功時 false 復号失敗時</returns>
        public static bool DecryNW2Param(string inputStr, ref string outputDecry)
        {
            bool bRetVal = false;		//リターン情報

            EllerenException mie = new EllerenException(RenteLio.Properties.Resource.a.oz());
            try
            {
                //呼び出しログ(入口)
                mie.NtLogOut(1, RenteLio.Properties.Resource.a.fo());

                // Cleared before validation, so callers see null whenever this overload returns
                // false.
                outputDecry = null;

                // With this comparison value, CheckKeyString only rejects null or empty input.
                if (CheckKeyString(inputStr, "") == false)
                {
                    mie.SetParameter(EllerenException.OUT_MODE_ERROUT, RenteLio.Properties.Resource.a.pa());
                    throw mie;
                }

                // Decrypts with the CODE_FLG1_NW keys, the same set EncryParam2NW encrypts under.
                if (CodeString(false, AbComConst.CODE_FLG1_NW, inputStr, out outputDecry) == false)
                {
                    mie.SetParameter(EllerenException.OUT_MODE_ERROUT, RenteLio.Properties.Resource.a.pb());
                    throw mie;
                }

                bRetVal = true;		//正常

            }
            catch (EllerenException eme)
            {
                eme.NtOutwithMode();
            }
            catch (System.Exception e)
            {
                mie.SetParameter(e.Message);
                mie.NtErrOutWithDialog();                   //ダイアログ表示と例外エラー情報ファイル出力
            }
            finally
            {
                //呼び出しログ(出口)
                mie.NtLogOut(1, RenteLio.Properties.Resource.a.fq());
            }
            return bRetVal;
        }

        /// <summary>
        /// パラメータクラス生成時に呼び出し、パラメータ情報の復号を行う関数
        /// </summary>
        /// <param name="inputStr">入力パラメータ</param>
        /// <param name="outputDecry">暗号文字列を代入する文字列変数(復号化)</param>
        /// <param name="outputEncry">暗号文字列を代入する文字列変数(暗号化)</param>
        /// <returns>true 成功時 false 暗号化失敗時</returns>
        public static bool DecryNW2Param(string inputStr, ref string  outputDecry, ref string outputEncry)
        {
            bool bRetVal = false;		//リターン情報

            EllerenException mie = new EllerenException(RenteLio.Properties.Resource.a.ox());
            try
            {
                //呼び出しログ(入口)
                mie.NtLogOut(1, RenteLio.Properties.Resource.a.fo());

                outputEncry = null;
                // If the NW decryption fails, bRetVal stays false with no further error here,
                // because the inner call has already logged it; outputEncry remains null.
                if (DecryNW2Param(inputStr, ref outputDecry) == true)
                {
                    // Re-encrypts the plaintext under CODE_FLG3_PARAM, reversing EncryParam2NW. If
                    // this step fails, outputDecry keeps the decrypted text while false is
                    // returned.
                    if (CodeString(true, AbComConst.CODE_FLG3_PARAM, outputDecry, out outputEncry) == false)
                    {
                        mie.SetParameter(EllerenException.OUT_MODE_ERROUT, RenteLio.Properties.Resource.a.oy());
                        throw mie;
                    }

                    bRetVal = true;		//正常
                }

            }
            catch (EllerenException eme)
            {
                eme.NtOutwithMode();
            }
            catch (System.Exception e)
            {
                mie.SetParameter(e.Message);
                mie.NtErrOutWithDialog();                   //ダイアログ表示と例外エラー情報ファイル出力
            }
            finally
            {
                //呼び出しログ(出口)
                mie.NtLogOut(1, RenteLio.Properties.Resource.a.fq());
            }
            return bRetVal;
        }

    }
}
