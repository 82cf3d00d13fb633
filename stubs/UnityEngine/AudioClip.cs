// Stand-in for Unity's AudioClip: a sound's name and length (no samples are played).
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// This stub keeps only a name and length; Unity's AudioClip also holds samples, channels and
    /// frequency.
    /// </summary>
    public class AudioClip : Object
    {
        public float length { get; private set; }

        // Reads the length from a WAV file's RIFF header: data bytes / (rate * block align).
        internal static AudioClip FromWav(string file)
        {
            var clip = new AudioClip { name = Path.GetFileNameWithoutExtension(file) };
            try
            {
                byte[] b = File.ReadAllBytes(file);
                if (b.Length < 12 || Encoding.ASCII.GetString(b, 0, 4) != "RIFF" || Encoding.ASCII.GetString(b, 8, 4) != "WAVE") return clip;
                int rate = 0, blockAlign = 0, pos = 12;
                while (pos + 8 <= b.Length)
                {
                    string id = Encoding.ASCII.GetString(b, pos, 4);
                    int size = BitConverter.ToInt32(b, pos + 4);
                    if (id == "fmt " && pos + 22 <= b.Length)
                    {
                        rate = BitConverter.ToInt32(b, pos + 12);
                        blockAlign = BitConverter.ToInt16(b, pos + 20);
                    }
                    else if (id == "data" && rate > 0 && blockAlign > 0)
                    {
                        clip.length = (float)Math.Min(size, b.Length - pos - 8) / ((float)rate * blockAlign);
                        break;
                    }
                    pos += 8 + size + (size & 1);
                }
            }
            catch (IOException) { }
            return clip;
        }
    }
}
