/*
 * Reads, appends to and empties a text file in the app's persistent data folder, named after the
 * constructor argument plus ".dat".
 */
using UnityEngine;
using System.IO;
using System.Text;

class FileWriter
{
	string FileName;
	string FilePath;

	public FileWriter(string FileName)
	{
		this.FileName = FileName;
		this.FilePath = Application.persistentDataPath + "/" + FileName + ".dat";
		Debug.Log(Application.persistentDataPath + "/" + FileName + ".dat");
	}

	public bool AddString(string str)
	{
		// AppendText creates the file when it is missing, and the method reports true whenever the
		// write does not throw.
		StreamWriter sw = File.AppendText(FilePath);
		sw.WriteLine(str);
		sw.Close();
		Debug.Log("Created successful !!!!!!!!!!!!!!!!!!!!!!!!!!!");
		return true;
	}

	public void Clear()
	{
		// CreateText truncates an existing file to empty or creates a new one.
		StreamWriter sw = File.CreateText(this.FilePath);
		sw.Close();
	}

	public void ReadFile()
	{
		string loadedText = File.ReadAllText(FilePath, Encoding.UTF8);
		Debug.Log("Read .....................................");
		Debug.Log(loadedText);
	}
}
