using UnityEngine;
using System.Linq;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

public class SaveData{

	/* It will Store File in the persistent data folder, It will attach bin format to End of your file
	_fileName     : string var with any name that you wants to save file with that name, as for example "PlayerInfo".
	_serializableObj : any serializable object such as list(serializable), dictionary(serializable), generic or any type, just make sure that this object is serializable
	*/
	public static bool StoreLocalFile(string _fileName, object _serializableObj)
	{
		BinaryFormatter bf = new BinaryFormatter();
		// File.Create replaces any existing file of the same name.
		FileStream file = File.Create(Application.persistentDataPath + "/" + _fileName + ".bin");
		if (file == null)
			return false;
		bf.Serialize(file, _serializableObj);
		file.Close();
		return true;
	}

	/* It will Load File from the persistent data folder, It will attach bin format to End of your file
	_fileName     : string var with any name that you wants to Load file with that name, as for example "PlayerInfo".
	*/
	public static object LoadLocalFile(string _fileName)
	{
		object _obj = null;
		// A missing file returns null, which cannot be told apart from a stored null object.
		if (File.Exists(Application.persistentDataPath + "/" + _fileName + ".bin"))
		{
			BinaryFormatter bf = new BinaryFormatter();
			FileStream file = File.Open(Application.persistentDataPath + "/" + _fileName + ".bin", FileMode.Open);
			// The file must hold BinaryFormatter output, or Deserialize throws.
			_obj = bf.Deserialize(file);
			file.Close();
		}

		return _obj;
	}

	/* It will Delete File from the persistent data folder, It will attach bin format to End of your file
	_fileName     : string var with any name that you want to delete file with that name , as for example "PlayerInfo".
	*/
	public static void DeleteLocalFile(string _fileName)
	{
		// Deleting a file that does not exist does nothing.
		if (File.Exists(Application.persistentDataPath + "/" + _fileName + ".bin"))
			File.Delete(Application.persistentDataPath + "/" + _fileName + ".bin");
	}
}
