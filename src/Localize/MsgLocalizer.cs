using System;
using System.IO;

namespace RenteLio.Localize
{
    /// <summary>
    /// Resolves the message localization file for the user's language and registers its path
    /// through setLocalizeID.
    /// </summary>
    public class MsgLocalizer : AbStrLocalizer
    {
        /// <summary>
        /// File-type segment of the localization file name. The constructor reads it from
        /// resources, and it must be set before the file lookup runs.
        /// </summary>
        private string jsFile;

        /// <summary>
        /// MsgLocalizer
        /// </summary>
        public MsgLocalizer()
        {
            // Must come before the lookup below, because every candidate file name is built with
            // jsFile.
            jsFile = RenteLio.Properties.Resource.LocFileType;
            // The lookup that follows reads propLang and propTwoLang, so this call is placed ahead
            // of it.
            getLang();
            // The result is null when no candidate file exists. That null is passed on to
            // setLocalizeID unchanged.
            string locID = __n275ed5ab61c3c280fad1a5ae();
            // Registers the chosen file path, or null when none of the three candidates was found.
            setLocalizeID(locID);
        }

        /// <summary>
        /// 言語を考慮したローカライズIDを返却
        /// </summary>
        /// <returns></returns>
        protected override string __n275ed5ab61c3c280fad1a5ae()
        {
            // Stays null unless a candidate file is confirmed to exist.
            string retLocId = null;

            // The folder path is concatenated directly with the file name. It therefore needs its
            // own trailing separator for the path to be valid.
            string folderPath = getLocalizeFolderPath();

            // Each candidate is folderPath, then MsgLocalizerFileName, then jsFile, then the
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
                    jsFile +
                    RenteLio.Properties.Resource.LocLangSeparator +
                    propLang +
                    RenteLio.Properties.Resource.LocFileExtension;

                /////////////////////////////////////
                // 言語(propTwoLang)のローカライズファイル名
                /////////////////////////////////////
                string locIDTwoLang =
                    folderPath +
                    RenteLio.Properties.Resource.MsgLocalizerFileName +
                    jsFile +
                    RenteLio.Properties.Resource.LocLangSeparator +
                    propTwoLang +
                    RenteLio.Properties.Resource.LocFileExtension;

                /////////////////////////////////////
                // デフォルトのローカライズファイル名
                /////////////////////////////////////
                string locIDDefault =
                    folderPath +
                    RenteLio.Properties.Resource.MsgLocalizerFileName +
                    jsFile +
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
                            // Thrown only when all three candidates are missing. It is caught just
                            // below, so the exception never reaches the constructor; the method
                            // returns null instead.
                            throw new Exception(string.Format(
                                RenteLio.Properties.Resource.LocFileNotFoundFormat,
                                System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
                                System.Reflection.MethodBase.GetCurrentMethod().Name,
                                RenteLio.Properties.Resource.LocFileNotFoundMessage,
                                jsFile));
                        }
                    }
                }

                // 存在するファイルを優先順に設定
                retLocId = locIDLang;
                // Priority order is the propLang file, then the propTwoLang file, then the
                // default. The first one that exists wins. Existence is checked again here, so a
                // file removed between the two checks falls through to the next candidate.
                if (!System.IO.File.Exists(locIDLang))
                {
                    // Used only when the propLang file is missing.
                    retLocId = locIDTwoLang;
                    // Used only when both language-specific files are missing.
                    if (!System.IO.File.Exists(locIDTwoLang))
                    {
                        // The default file is taken here without a fresh existence check. Its path
                        // is returned even if the file was deleted after the earlier check.
                        retLocId = locIDDefault;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are written to the console only and are not rethrown. Callers see nothing
                // except a null result.
                Console.WriteLine(
                    RenteLio.Properties.Resource.LocIdErrorPrefix +
                    ex.Message +
                    RenteLio.Properties.Resource.LocIdErrorSuffix);
                // Also discards any path assigned before the exception, so a failure always yields
                // null.
                retLocId = null;
            }

            // Returns a full file path, or null when no file was found or an error occurred.
            return retLocId;
        }
    }
}
