// Stand-in for Easy Save 2 (ES2): a save store of files in persistentDataPath, each holding tagged
// entries. A path is "file" or "file?tag=name". Values are written and read by the ES2Type that
// ES2TypeManager.types holds for their type, registered by ES2Init.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class ES2 {
    public static bool initialised;

    public static void Save<T>(T data, string path) {
        write(path, w => type<T>().Write(data, w));
    }
    public static void Save<T>(T[] data, string path) {
        write(path, w => w.Write(data, type<T>()));
    }
    public static T Load<T>(string path) {
        return (T)type<T>().Read(reader(path));
    }
    public static T[] LoadArray<T>(string path) {
        return reader(path).ReadArray<T>(type<T>());
    }

    public static bool Exists(string path) {
        string file, tag;
        parse(path, out file, out tag);
        return tag == null ? File.Exists(file) : File.Exists(file) && entries(file).ContainsKey(tag);
    }

    /// <summary>Deletes the whole file, every tag in it, or only the tag the path names.</summary>
    public static void Delete(string path) {
        string file, tag;
        parse(path, out file, out tag);
        if (tag == null) {
            File.Delete(file);
        } else if (File.Exists(file)) {
            Dictionary<string, byte[]> all = entries(file);
            all.Remove(tag);
            store(file, all);
        }
    }

    static ES2Type type<T>() {
        if (!initialised) ES2Init.Init();
        return ES2TypeManager.types[typeof(T)];
    }

    static void parse(string path, out string file, out string tag) {
        int i = path.IndexOf("?tag=", StringComparison.Ordinal);
        file = Path.Combine(Application.persistentDataPath, i < 0 ? path : path.Substring(0, i));
        tag = i < 0 ? null : path.Substring(i + 5);
    }

    static Dictionary<string, byte[]> entries(string file) {
        Dictionary<string, byte[]> all = new Dictionary<string, byte[]>();
        if (!File.Exists(file)) return all;
        using (BinaryReader r = new BinaryReader(File.OpenRead(file)))
            for (int n = r.ReadInt32(); n > 0; n--)
                all[r.ReadString()] = r.ReadBytes(r.ReadInt32());
        return all;
    }

    static void store(string file, Dictionary<string, byte[]> all) {
        // Files are written as a count followed by each tag, byte length and bytes, which is not
        // Easy Save 2's own file format, so files from one can't be read by the other.
        using (BinaryWriter w = new BinaryWriter(File.Create(file))) {
            w.Write(all.Count);
            foreach (KeyValuePair<string, byte[]> e in all) {
                w.Write(e.Key);
                w.Write(e.Value.Length);
                w.Write(e.Value);
            }
        }
    }

    static void write(string path, Action<ES2Writer> body) {
        string file, tag;
        parse(path, out file, out tag);
        MemoryStream data = new MemoryStream();
        body(new ES2Writer(new BinaryWriter(data)));
        Dictionary<string, byte[]> all = entries(file);
        all[tag ?? string.Empty] = data.ToArray();
        store(file, all);
    }

    static ES2Reader reader(string path) {
        string file, tag;
        parse(path, out file, out tag);
        return new ES2Reader(new BinaryReader(new MemoryStream(entries(file)[tag ?? string.Empty])));
    }
}

public static class ES2TypeManager {
    public static Dictionary<Type, ES2Type> types;
}

public class ES2Type {
    public Type type;
    public byte key;

    public ES2Type(Type type) {
        this.type = type;
    }
    public virtual void Write(object data, ES2Writer writer) {
        throw new NotSupportedException("The game saves no " + type.Name);
    }
    public virtual object Read(ES2Reader reader) {
        throw new NotSupportedException("The game loads no " + type.Name);
    }
}

public class ES2Writer {
    BinaryWriter writer;

    public ES2Writer(BinaryWriter writer) {
        this.writer = writer;
    }
    public void Write(byte value) { writer.Write(value); }
    public void Write(int value) { writer.Write(value); }
    public void Write(float value) { writer.Write(value); }
    public void Write(string value) { writer.Write(value); }
    public void Write(float[] values) { Write(values, ES2TypeManager.types[typeof(float)]); }
    public void Write<T>(T[] values, ES2Type type) {
        writer.Write(values.Length);
        foreach (T value in values) type.Write(value, this);
    }
}

public class ES2Reader {
    BinaryReader reader;

    public ES2Reader(BinaryReader reader) {
        this.reader = reader;
    }
    public byte Read_byte() { return reader.ReadByte(); }
    public int Read_int() { return reader.ReadInt32(); }
    public float Read_float() { return reader.ReadSingle(); }
    public string Read_string() { return reader.ReadString(); }
    public T[] ReadArray<T>(ES2Type type) {
        T[] values = new T[reader.ReadInt32()];
        for (int i = 0; i < values.Length; i++) values[i] = (T)type.Read(this);
        return values;
    }
}
