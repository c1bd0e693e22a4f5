// Stands in for Unity's UnityEngine.Resources: assets read from the files in Resources/ beside the
// running program (PNG images as sprites, WAV files as clips, text files, materials).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    /// <summary>Loads assets by path.</summary>
    public static class Resources
    {
        private static readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();

        /// <summary>
        /// The asset at Resources/&lt;path&gt;.&lt;any extension&gt;, as a T; the same path gives the
        /// same object, and a missing file gives null.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            if (loaded.TryGetValue((path, typeof(T)), out Object cached) && cached != null)
            {
                return (T)cached;
            }

            // Assets come from loose files under Resources/ beside the program, and each one is
            // matched by file name without its extension; Unity reads its Resources folders from
            // the built player data instead.
            string file = FindFile(path);
            if (file == null)
            {
                return null;
            }

            string name = Path.GetFileName(path);
            Object asset;
            if (typeof(T) == typeof(Sprite))
            {
                (int width, int height) = ReadPngSize(file);
                asset = new Sprite(name, width, height);
            }
            else if (typeof(T) == typeof(AudioClip))
            {
                asset = new AudioClip(name, ReadWavLength(file));
            }
            else if (typeof(T) == typeof(TextAsset))
            {
                asset = new TextAsset(name, File.ReadAllText(file));
            }
            else if (typeof(T) == typeof(Material))
            {
                // Only the name is used and the file's contents are never read, whereas Unity
                // loads the material's stored properties.
                asset = new Material(name);
            }
            else
            {
                // Only sprites, audio clips, text assets and materials load here, and any other T
                // throws; Unity's Resources.Load also returns other asset types, such as prefabs
                // as GameObjects.
                throw new NotSupportedException($"The stand-in cannot load a {typeof(T).Name}.");
            }

            loaded[(path, typeof(T))] = asset;
            return (T)asset;
        }

        private static string FindFile(string path)
        {
            string directory = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? string.Empty);
            if (!Directory.Exists(directory))
            {
                return null;
            }

            string name = Path.GetFileName(path);
            return Directory.GetFiles(directory)
                .Where(f => Path.GetFileNameWithoutExtension(f) == name)
                .OrderBy(f => f, StringComparer.Ordinal)
                .FirstOrDefault();
        }

        /// <summary>Width and height from the PNG's IHDR chunk (big-endian, at bytes 16 and 20).</summary>
        private static (int, int) ReadPngSize(string file)
        {
            byte[] head = new byte[24];
            using (FileStream stream = File.OpenRead(file))
            {
                if (stream.Read(head, 0, head.Length) < head.Length || Encoding.ASCII.GetString(head, 12, 4) != "IHDR")
                {
                    throw new InvalidDataException($"{file} is not a PNG image.");
                }
            }

            return (BigEndian(head, 16), BigEndian(head, 20));
        }

        private static int BigEndian(byte[] bytes, int at) => (bytes[at] << 24) | (bytes[at + 1] << 16) | (bytes[at + 2] << 8) | bytes[at + 3];

        /// <summary>The length in seconds: the data chunk's size over the format's bytes a second.</summary>
        private static float ReadWavLength(string file)
        {
            byte[] bytes = File.ReadAllBytes(file);
            if (bytes.Length < 12 || Encoding.ASCII.GetString(bytes, 0, 4) != "RIFF" || Encoding.ASCII.GetString(bytes, 8, 4) != "WAVE")
            {
                throw new InvalidDataException($"{file} is not a WAV file.");
            }

            int bytesPerSecond = 0;
            int at = 12;
            while (at + 8 <= bytes.Length)
            {
                string chunk = Encoding.ASCII.GetString(bytes, at, 4);
                int size = BitConverter.ToInt32(bytes, at + 4);
                if (chunk == "fmt ")
                {
                    bytesPerSecond = BitConverter.ToInt32(bytes, at + 16);
                }
                else if (chunk == "data")
                {
                    if (bytesPerSecond == 0)
                    {
                        throw new InvalidDataException($"{file} has no format before its data.");
                    }

                    return (float)size / bytesPerSecond;
                }

                at += 8 + size + (size & 1);
            }

            throw new InvalidDataException($"{file} has no data.");
        }
    }
}
