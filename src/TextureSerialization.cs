/*
 * Round-trips a texture through a local save. Start loads PNG bytes saved under
 * LOCAL_TEXTURE_TEST. On the first run, when there are none, it encodes the batsman_body_pattern
 * resource to PNG and saves that. Either way it then decodes the bytes into a new texture.
 */
using UnityEngine;

public class TextureSerialization : MonoBehaviour
{
    [System.Serializable]
    public class ByteData
    {
        [SerializeField]
        private byte[] data;

        public byte[] Data
        {
            get
            {
                return data;
            }

            set
            {
                data = value;
            }
        }
    }

    [SerializeField]
    private ByteData data;

    [SerializeField]
    private Texture2D texture;

	void Start ()
    {
        data = (ByteData) SaveData.LoadLocalFile(("LOCAL_TEXTURE_TEST").ToString());

        if(data == null)
        {
            data = new ByteData();
            data.Data = Resources.Load<Texture2D>("batsman_body_pattern").EncodeToPNG();
            SaveData.StoreLocalFile(("LOCAL_TEXTURE_TEST").ToString(), data);
        }

        // The new texture is created at the resource's size, but LoadImage resizes it to the
        // decoded PNG's own dimensions.
        texture = new Texture2D(Resources.Load<Texture2D>("batsman_body_pattern").width, Resources.Load<Texture2D>("batsman_body_pattern").height);
        texture.LoadImage(data.Data);
    }
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
