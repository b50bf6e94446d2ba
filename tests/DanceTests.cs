/*
 * Builds a mono clip of short sounds, one every half second, lays out a level with it and checks
 * the six penguins' heights after each half second. Each check follows one slot of the clip, so
 * the table lists the rows the test expects after silence, then after each sound in turn.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The penguins, laid out by the start, dancing to a clip made here.</summary>
public class DanceTests
{
    /// <summary>
    /// The clip's sample rate, which also sets the width of the frequency bins in beat detection.
    /// </summary>
    const int Rate = 44100;
    /// <summary>
    /// A fixed seed keeps the noise, and so the test, the same on every run.
    /// </summary>
    static readonly System.Random random = new System.Random(1);
    /// <summary>
    /// One second of noise in [-1, 1); hiss reads up to two samples ahead, and sounds last only
    /// 4410 samples.
    /// </summary>
    static readonly double[] noise = Enumerable.Range(0, Rate).Select(i => random.NextDouble() * 2 - 1).ToArray();

    static readonly Func<int, double> silence = i => 0;
    /// <summary>
    /// A 60 Hz sine.
    /// </summary>
    static readonly Func<int, double> thump = i => Math.Sin(2 * Math.PI * 60 * i / Rate);
    /// <summary>
    /// A second difference of the noise, divided by 4 so it stays within [-1, 1], with its energy
    /// pushed toward high frequencies.
    /// </summary>
    static readonly Func<int, double> hiss = i => (noise[i + 2] - 2 * noise[i + 1] + noise[i]) / 4;
    /// <summary>
    /// A 1000 Hz sine.
    /// </summary>
    static readonly Func<int, double> burst = i => Math.Sin(2 * Math.PI * 1000 * i / Rate);

    /// <summary>Half a second for each sound: a tenth of a second of it, then silence.</summary>
    static AudioClip Clip(params Func<int, double>[] sounds)
    {
        // slot is 22050 samples (0.5 s) and each sound lasts 4410 (0.1 s).
        int slot = Rate / 2, length = Rate / 10;
        float[] data = new float[slot * sounds.Length];
        for (int s = 0; s < sounds.Length; s++)
        {
            for (int i = 0; i < length; i++)
            {
                // A raised-cosine envelope, 0 at the sound's start, 0.8 halfway through.
                data[s * slot + i] = (float)(0.8 * (0.5 - 0.5 * Math.Cos(2 * Math.PI * i / length)) * sounds[s](i));
            }
        }
        AudioClip clip = AudioClip.Create("beats", data.Length, 1, Rate, false);
        clip.SetData(data, 0);
        return clip;
    }

    [Fact]
    public void EachBeatMovesItsRowsAndTheNextOfItsKindPutsThemBack()
    {
        MatchTests.Level(Clip(silence, thump, hiss, burst, thump, hiss, burst));
        float[] rest = { -4.2f, -4.2f, -4.2f, 4.06f, 4.06f, 4.06f };
        float[][] after =
        {
            rest,
            new[] { -4.2f, -4.2f, -3f, 4.06f, 4.06f, 3f },
            new[] { -1.9f, -4.2f, -3f, 1.9f, 4.06f, 3f },
            new[] { -1.9f, -0.85f, -3f, 1.9f, 1f, 3f },
            new[] { -1.9f, -0.85f, -4.2f, 1.9f, 1f, 4.06f },
            new[] { -4.2f, -0.85f, -4.2f, 4.06f, 1f, 4.06f },
            rest,
        };
        foreach (float[] heights in after)
        {
            // 30 frames are 0.5 s, one slot of the clip per check.
            Game.Play(30, 0, 0, 0, 0);
            Assert.Equal(heights, Enumerable.Range(1, 6).Select(i => GameObject.Find("pinguino" + i).transform.position.y));
        }
    }
}
