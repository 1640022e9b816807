/*
 * Picks the message file for the current language and reads localized message strings from it by
 * key. The constructor sets fileType, calls getLang, resolves a file path with
 * GetLocalizeFolderPath and passes it to setLocalizeID. After that, each property asks getString
 * for the entry named after itself. The lookup tries the propLang file, then the propTwoLang file,
 * then a file with no language segment, and yields null when none exists.
 */
using System;
using System.IO;

namespace RenteLio.Localize
{
    /// <summary>
    /// Overrides GetLocalizeFolderPath from AbStrLocalizer; the override returns a complete file
    /// path, not a folder.
    /// </summary>
    public class MsgLocalizer : AbStrLocalizer
    {
        /// <summary>
        /// Set once in the constructor and read by every candidate name, so it decides which family
        /// of message files is searched.
        /// </summary>
        private string fileType;

        /// <summary>
        /// MsgLocalizer
        /// </summary>
        public MsgLocalizer()
        {
            // Must come before the lookup below, because every candidate file name is built with
            // fileType.
            fileType = RenteLio.Properties.Resource.LocFileType;
            // Called before the lookup because the candidate names read propLang and propTwoLang.
            getLang();
            // A null here means no candidate file existed; that failure is only printed to the
            // console, so setLocalizeID is still called with null.
            string locID = GetLocalizeFolderPath();
            setLocalizeID(locID);
        }

        /// <summary>
        /// 言語を考慮したローカライズIDを返却
        /// </summary>
        /// <returns></returns>
        protected override string GetLocalizeFolderPath()
        {
            string retLocId = null;

            // Joined by plain concatenation, so this prefix must already end with a directory
            // separator for the file name to land inside the folder.
            string folderPath = getLocalizeFolderPath();

            // Each candidate is folderPath, then MsgLocalizerFileName, then fileType, then the
            // separator and language, then the extension. The default candidate has no separator
            // or language segment.
            try
            {
                /////////////////////////////////////
                // 言語(propLang)のローカライズファイル名
                /////////////////////////////////////
                string locIDLang =
                    folderPath +
                    RenteLio.Properties.Resource.MsgLocalizerFileName +
                    fileType +
                    RenteLio.Properties.Resource.LocLangSeparator +
                    propLang +
                    RenteLio.Properties.Resource.LocFileExtension;

                /////////////////////////////////////
                // 言語(propTwoLang)のローカライズファイル名
                /////////////////////////////////////
                string locIDTwoLang =
                    folderPath +
                    RenteLio.Properties.Resource.MsgLocalizerFileName +
                    fileType +
                    RenteLio.Properties.Resource.LocLangSeparator +
                    propTwoLang +
                    RenteLio.Properties.Resource.LocFileExtension;

                /////////////////////////////////////
                // デフォルトのローカライズファイル名
                /////////////////////////////////////
                string locIDDefault =
                    folderPath +
                    RenteLio.Properties.Resource.MsgLocalizerFileName +
                    fileType +
                    RenteLio.Properties.Resource.LocFileExtension;

                // 言語(propLang)のローカライズファイルが存在しない
                if (!System.IO.File.Exists(locIDLang))
                {
                    // 言語(propTwoLang)のローカライズファイルが存在しない
                    if (!System.IO.File.Exists(locIDTwoLang))
                    {
                        // デフォルトのローカライズファイルが存在しなければエラー
                        if (!System.IO.File.Exists(locIDDefault))
                        {
                            // Thrown only when all three candidates are missing and caught by the
                            // handler below, so it never leaves this method; the message formats
                            // the class name, method name, a fixed message and fileType.
                            throw new Exception(string.Format(
                                RenteLio.Properties.Resource.LocFileNotFoundFormat,
                                System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
                                System.Reflection.MethodBase.GetCurrentMethod().Name,
                                RenteLio.Properties.Resource.LocFileNotFoundMessage,
                                fileType));
                        }
                    }
                }

                // 存在するファイルを優先順に設定
                retLocId = locIDLang;
                // Existence is checked again to pick the result: if the propLang file is missing
                // but the propTwoLang file exists, the result is locIDTwoLang even if the default
                // file also exists.
                if (!System.IO.File.Exists(locIDLang))
                {
                    retLocId = locIDTwoLang;
                    if (!System.IO.File.Exists(locIDTwoLang))
                    {
                        retLocId = locIDDefault;
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(
                    RenteLio.Properties.Resource.LocIdErrorPrefix +
                    ex.Message +
                    RenteLio.Properties.Resource.LocIdErrorSuffix);
                retLocId = null;
            }

            return retLocId;
        }

        #region RegFileAccess のトレース・モジュール文字列（キー名のローカライズ文字列）
        /// <summary>
        /// The key is the property's own name through nameof, so renaming a property changes the
        /// entry looked up in the file.
        /// </summary>
        public string MsgComTracein { get { return getString(nameof(MsgComTracein)); } }
        public string MsgComTraceout { get { return getString(nameof(MsgComTraceout)); } }
        public string MsgRegfileaccessIsadmin0 { get { return getString(nameof(MsgRegfileaccessIsadmin0)); } }
        public string MsgRegfileaccessGetszentry1 { get { return getString(nameof(MsgRegfileaccessGetszentry1)); } }
        public string MsgRegfileaccessSetszentry2 { get { return getString(nameof(MsgRegfileaccessSetszentry2)); } }
        public string MsgRegfileaccessGetdwordentry3 { get { return getString(nameof(MsgRegfileaccessGetdwordentry3)); } }
        public string MsgRegfileaccessSetdwordentry4 { get { return getString(nameof(MsgRegfileaccessSetdwordentry4)); } }
        public string MsgRegfileaccessIsexistentry5 { get { return getString(nameof(MsgRegfileaccessIsexistentry5)); } }
        public string MsgRegfileaccessDelentry6 { get { return getString(nameof(MsgRegfileaccessDelentry6)); } }
        /// <summary>
        /// As above, the trailing digit is part of the key, so the file entry must carry it too.
        /// </summary>
        public string MsgRegfileaccessRead1line7 { get { return getString(nameof(MsgRegfileaccessRead1line7)); } }
        public string MsgRegfileaccessWrite1line8 { get { return getString(nameof(MsgRegfileaccessWrite1line8)); } }
        #endregion
    }
}
