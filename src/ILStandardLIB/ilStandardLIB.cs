using System;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;

namespace ILStandardLIB
{
    public static class ilStandardLIB
    {
        public static String ByteArrToStr(Byte[] bytes)
        {
            return Encoding.UTF8.GetString(bytes);
        }

        public static class RsrcMngr
        {
            /// <summary>
            /// Adds each image named in keys ("k1;k2;...") from the assembly's resources to the list
            /// under its key.
            /// </summary>
            public static void LoadImages(ImageList imageList, String keys)
            {
                foreach (String key in keys.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                    imageList.Images.Add(key, Image.FromStream(typeof(RsrcMngr).Assembly.GetManifestResourceStream("ILStandardLIB.Images." + key + ".png")));
            }
        }
    }

    public static class ilExtensions
    {
        /// <summary>
        /// True for a work package's ObjType: the module code followed by "01".
        /// </summary>
        public static Boolean IsWIRow(this String objType)
        {
            return objType != null && objType.EndsWith("01", StringComparison.Ordinal);
        }

        /// <summary>
        /// The value as an Int32; fallback for null, DBNull or what is no number.
        /// </summary>
        public static Int32 o2i(this Object value, Int32 fallback)
        {
            if (value == null || value is DBNull) return fallback;
            try
            {
                return Convert.ToInt32(value, CultureInfo.InvariantCulture);
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException)
            {
                return fallback;
            }
        }
    }
}
