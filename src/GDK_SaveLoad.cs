using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Keeps SaveData.Instance as XML in a file under Application.persistentDataPath.
/// </summary>
public static class GDK_SaveLoad
{
	static string SavePath
	{
		get { return Path.Combine(Application.persistentDataPath, "SaveData.xml"); }
	}

	public static void SaveProgress()
	{
		Directory.CreateDirectory(Application.persistentDataPath);
		using (FileStream file = File.Create(SavePath))
		{
			new XmlSerializer(typeof(SaveData)).Serialize(file, SaveData.Instance.SaveObjectCreator());
		}
	}

	/// <summary>
	/// Replaces SaveData.Instance with the saved one; a new game has no file and keeps its defaults.
	/// </summary>
	public static void LoadProgress()
	{
		if (File.Exists(SavePath))
		{
			using (FileStream file = File.OpenRead(SavePath))
			{
				SaveData.Instance = (SaveData)new XmlSerializer(typeof(SaveData)).Deserialize(file);
			}
		}
	}

	public static void DeleteProgress()
	{
		File.Delete(SavePath);
	}
}
