/*
 * Saves an object as JSON to one file under persistentDataPath and reads it back; with
 * enableEncription false the text is stored unchanged, otherwise it passes through Crypto.
 */
using UnityEngine;
using System.IO;

public class savedataManager : MonoBehaviour {
    static bool enableEncription = false;

    public static string fileName = "K7FPbc64";

    public static void saveData<T>(T gameData) {
        string data = JsonUtility.ToJson(gameData);

        string encription = data;
        if (enableEncription) {
            encription = Crypto.Encrypt(data);
        }

        string datapath = Application.persistentDataPath + "/" + fileName;
        FileStream fs = new FileStream(datapath, FileMode.Create, FileAccess.Write);

        BinaryWriter bw = new BinaryWriter(fs);
        // BinaryWriter writes the string length-prefixed, which ReadString in loadData expects;
        // closing the writer also closes the file stream.
        bw.Write(encription);

        bw.Close();
    }

    public static T loadData<T>() where T : new() {
        string dataPath = Application.persistentDataPath + "/" + fileName;
        // FileMode.Open throws when the file does not exist, so saveData must have run first.
        FileStream fs = new FileStream(dataPath, FileMode.Open, FileAccess.Read);
        BinaryReader br = new BinaryReader(fs);


        // For value types retVal starts as default, and for reference types as a new T.
        T retVal = (default(T) != null) ? default(T) : new T();

        if (br != null) using (br) {
            string data = br.ReadString();

            string decription = data;
            if (enableEncription) {
                decription = Crypto.Decrypt(data);
            }

            retVal = JsonUtility.FromJson<T>(decription);
        }

        return retVal;
    }
}
