using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace MiriTra
{
    /// <summary>
    /// A seasoning run: for each step a kV and mA setpoint held for a number of seconds.
    /// </summary>
    public class SeasoningProfile
    {
        public int steps;
        public double[] KV;
        public double[] mA;
        public int[] seconds;
        public bool stayOnAfterSeasoning;

        public SeasoningProfile(int steps)
        {
            this.steps = steps;
            KV = new double[steps];
            mA = new double[steps];
            seconds = new int[steps];
        }

        /// <summary>
        /// Writes one step a line as "kV,mA,seconds". Returns false when the stream cannot be written.
        /// </summary>
        public bool WriteToFile(Stream stream)
        {
            try
            {
                StreamWriter writer = new StreamWriter(stream);
                for (int i = 0; i < steps; i++)
                    writer.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}", KV[i], mA[i], seconds[i]));
                writer.Flush();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Reads the steps written by WriteToFile, replacing this profile's steps. Blank lines are
        /// skipped; returns false, leaving the profile as it was, on a line that is not three
        /// numbers or on a file without steps.
        /// </summary>
        public bool ReadFromFile(Stream stream)
        {
            List<double> kvs = new List<double>();
            List<double> mas = new List<double>();
            List<int> secs = new List<int>();
            try
            {
                StreamReader reader = new StreamReader(stream);
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.Trim().Length == 0)
                        continue;
                    string[] parts = line.Split(',');
                    if (parts.Length != 3)
                        return false;
                    kvs.Add(double.Parse(parts[0], CultureInfo.InvariantCulture));
                    mas.Add(double.Parse(parts[1], CultureInfo.InvariantCulture));
                    secs.Add(int.Parse(parts[2], CultureInfo.InvariantCulture));
                }
            }
            catch (Exception)
            {
                return false;
            }
            if (kvs.Count == 0)
                return false;
            steps = kvs.Count;
            KV = kvs.ToArray();
            mA = mas.ToArray();
            seconds = secs.ToArray();
            return true;
        }
    }
}
