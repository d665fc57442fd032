// Stand-in for SavWav, a community script that saves an AudioClip as a WAV file (16-bit PCM, with a real RIFF
// header) under Application.persistentDataPath, adding ".wav" to the name if it lacks it. Sound is not decoded
// here: the AudioClip stand-in holds no samples, so the file holds the clip's header and no sound (one channel,
// 44100 Hz, no samples).
using System;
using System.IO;
using System.Text;
using UnityEngine;

public static class SavWav
{
    private const int HeaderSize = 44;

    public static bool Save(string filename, AudioClip clip)
    {
        if (clip == null) throw new ArgumentNullException("clip");
        if (!filename.EndsWith(".wav", StringComparison.OrdinalIgnoreCase)) filename += ".wav";
        string path = Path.Combine(Application.persistentDataPath, filename);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        WriteWav(path, new float[0], 1, 44100);
        return true;
    }

    // samples: interleaved, -1..1.
    internal static void WriteWav(string path, float[] samples, int channels, int frequency)
    {
        using (var stream = new FileStream(path, FileMode.Create, FileAccess.Write))
        using (var w = new BinaryWriter(stream))
        {
            int dataSize = samples.Length * 2;
            w.Write(Encoding.ASCII.GetBytes("RIFF"));
            w.Write(HeaderSize - 8 + dataSize);
            w.Write(Encoding.ASCII.GetBytes("WAVE"));
            w.Write(Encoding.ASCII.GetBytes("fmt "));
            w.Write(16);                          // size of the fmt chunk
            w.Write((short)1);                    // PCM
            w.Write((short)channels);
            w.Write(frequency);
            w.Write(frequency * channels * 2);    // bytes a second
            w.Write((short)(channels * 2));       // bytes a frame
            w.Write((short)16);                   // bits a sample
            w.Write(Encoding.ASCII.GetBytes("data"));
            w.Write(dataSize);
            foreach (float s in samples) w.Write((short)Math.Round(Math.Max(-1f, Math.Min(1f, s)) * short.MaxValue));
        }
    }
}
