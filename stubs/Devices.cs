// Stand-in for Windows's DirectShow camera list (AForge.Video.DirectShow) and Core Audio
// microphone list (NAudio.CoreAudioApi), used off Windows. The devices are the lines
// "NAME" (video) and "NAME" (audio) of devices.txt in the program's folder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace AForge.Video.DirectShow
{
    public static class FilterCategory
    {
        public static readonly Guid VideoInputDevice = new Guid("860BB310-5D01-11D0-BD3B-00A0C911CE86");
    }

    public class FilterInfo
    {
        public string Name { get; set; }
    }

    public class FilterInfoCollection : IEnumerable
    {
        private readonly List<FilterInfo> devices;

        public FilterInfoCollection(Guid category)
        {
            devices = StandInDevices.Names("video").Select(n => new FilterInfo { Name = n }).ToList();
        }

        public IEnumerator GetEnumerator()
        {
            return devices.GetEnumerator();
        }
    }

    /// <summary>
    /// Reads the device names of one kind from devices.txt.
    /// </summary>
    internal static class StandInDevices
    {
        internal static IEnumerable<string> Names(string kind)
        {
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "devices.txt");
            foreach (string line in File.ReadAllLines(file))
            {
                Match m = Regex.Match(line, "^\"(.+)\" \\(" + kind + "\\)$");
                if (m.Success)
                    yield return m.Groups[1].Value;
            }
        }
    }
}

namespace NAudio.CoreAudioApi
{
    public enum DataFlow
    {
        Capture
    }

    public enum DeviceState
    {
        Active
    }

    public class MMDevice
    {
        public string FriendlyName { get; set; }
    }

    public class MMDeviceEnumerator
    {
        public IEnumerable<MMDevice> EnumerateAudioEndPoints(DataFlow dataFlow, DeviceState state)
        {
            return AForge.Video.DirectShow.StandInDevices.Names("audio").Select(n => new MMDevice { FriendlyName = n }).ToList();
        }
    }
}
