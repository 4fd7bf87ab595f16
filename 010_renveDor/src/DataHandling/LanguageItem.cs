/*
 * Wraps a language from landaRex.CultureUtil for XAML binding and pairs it with an image. The
 * image is given directly or built from the language's English name.
 */
using static landaRex.CultureUtil;
using zalviNor.Converter;
using System.Text;
using System.Windows.Media;

namespace renveDor.DataHandling
{
    public class LanguageItem
    {
        // MEMBERS
        private ImageSource mImageSrc;
        /// <summary>
        /// The display name, English name and language ID all pass straight through from this
        /// object.
        /// </summary>
        private landaRex.CultureUtil.Language mLanguage;

        // XAML BINDINGS
        public ImageSource ImageSrc { get { return mImageSrc; } }
        public string DisplayName { get { return mLanguage.DisplayName; } }
        public string EnglishName { get { return mLanguage.EnglishName; } }
        public string LanguageId { get { return mLanguage.LanguageId; } }

        /// <summary>
        /// Creates language item.
        /// </summary>
        public LanguageItem(ImageSource imageSrc, landaRex.CultureUtil.Language language)
        {
            mImageSrc = imageSrc;
            mLanguage = language;
        }

        /// <summary>
        /// Creates language item.
        /// </summary>
        public LanguageItem(landaRex.CultureUtil.Language language) :
            this(LanguageItem.GetImageSource(language.EnglishName), language)
        {
        }

        /// <summary>
        /// "English" becomes "culture/english_24px.png" before conversion; a null name throws on
        /// ToLower.
        /// </summary>
        public static ImageSource GetImageSource(string englishName)
        {
            StringBuilder sBuilder = new StringBuilder();
            sBuilder.Append("culture/");
            sBuilder.Append(englishName.ToLower());
            sBuilder.Append("_24px.png");
            return ImageConverter.ConvertImage(sBuilder.ToString());
        }
    }
}
