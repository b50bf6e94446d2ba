// A small working replacement of BeatDetection, the beat-detection component that the music's
// object carries: outside code that can't be had here. Written from its caller,
// CapturaSonidoMusica.cs, with only the members that it calls; FftSharp gives the spectrum.
using System.Linq;
using System.Numerics;
using FftSharp;
using FftSharp.Windows;
using UnityEngine;

/// <summary>
/// Each frame reads the samples just played by the AudioSource on its object and measures the
/// energy of a low band (kick), a middle band (snare) and a high band (hi-hat). When a band's
/// energy jumps well above its average of the last second, CallBackFunction is called once with
/// that band's type; the band beats again only after it has fallen back to its average.
/// </summary>
public class BeatDetection : MonoBehaviour
{
    public enum EventType
    {
        HitHat,
        Snare,
        Kick,
    }

    public class EventInfo
    {
        public EventType messageInfo;
    }

    public delegate void CallbackEventHandler(EventInfo eventInfo);

    public CallbackEventHandler CallBackFunction;

    const int WindowSize = 1024;
    const int HistoryFrames = 60;
    const double Jump = 2;
    const double Floor = 1e-4;

    static readonly double[] window = new Hanning().Create(WindowSize);
    static readonly (EventType type, double lowHz, double highHz)[] bands =
    {
        (EventType.Kick, 30, 150),
        (EventType.Snare, 250, 4000),
        (EventType.HitHat, 6000, 16000),
    };

    readonly float[] samples = new float[WindowSize];
    readonly double[,] history = new double[bands.Length, HistoryFrames];
    readonly bool[] beating = new bool[bands.Length];
    int frame;

    void Update()
    {
        AudioSource source = GetComponent<AudioSource>();
        source.GetOutputData(samples, 0);
        Complex[] spectrum = FFT.ForwardReal(samples.Select((s, i) => s * window[i]).ToArray());
        double binHz = (double)source.clip.frequency / WindowSize;
        for (int b = 0; b < bands.Length; b++)
        {
            double energy = 0, average = 0;
            for (int k = 1; k < spectrum.Length; k++)
            {
                if (k * binHz >= bands[b].lowHz && k * binHz < bands[b].highHz)
                {
                    energy += spectrum[k].Magnitude * spectrum[k].Magnitude / (WindowSize * WindowSize);
                }
            }
            int heard = System.Math.Min(frame, HistoryFrames);
            for (int f = 0; f < heard; f++)
            {
                average += history[b, f] / heard;
            }
            if (!beating[b] && energy > Floor && energy > Jump * average)
            {
                beating[b] = true;
                CallBackFunction?.Invoke(new EventInfo { messageInfo = bands[b].type });
            }
            else if (energy <= average)
            {
                beating[b] = false;
            }
            history[b, frame % HistoryFrames] = energy;
        }
        frame++;
    }
}
