// Stand-in for UnityEngine.TextAsset (Unity engine): holds the text and bytes of a text file or of a string.
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly byte[] mBytes;
        private string mText;

        public TextAsset() : this(string.Empty)
        {
        }

        public TextAsset(string text)
        {
            mText = text ?? string.Empty;
            mBytes = Encoding.UTF8.GetBytes(mText);
        }

        internal TextAsset(string assetName, byte[] fileBytes)
        {
            name = assetName;
            mBytes = fileBytes;
        }

        public string text
        {
            get
            {
                if (mText == null)
                {
                    // The byte order mark, if any, picks the encoding and is not part of the text.
                    using (StreamReader reader = new StreamReader(new MemoryStream(mBytes), Encoding.UTF8, true))
                    {
                        mText = reader.ReadToEnd();
                    }
                }
                return mText;
            }
        }

        public byte[] bytes
        {
            get { return mBytes; }
        }

        public override string ToString()
        {
            return text;
        }
    }
}
