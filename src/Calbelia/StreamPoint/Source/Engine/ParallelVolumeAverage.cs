/*
 * Presents several volumes as one, reporting their average level on a 0 to 65535 scale and
 * spreading a new level across all members. Each member's level is divided by its own maximum
 * first, so members with different maximums weigh equally. An increase is shared out by each
 * member's unused range and a decrease by its current level, both relative to the group's. Mute
 * and CanChange combine members with a logical OR on read.
 */
namespace Calbelia.StreamPoint.Source.Engine
{
    using System;
    using System.Collections;

    public class ParallelVolumeAverage : System.Collections.CollectionBase, IVolume
    {
        private string m_name;

        public ParallelVolumeAverage(string name)
        {
            m_name = name;
        }

        public int Add(IVolume value)
        {
            return this.List.Add(value);
        }

        public int Maximum
        {
            get
            {
                return ushort.MaxValue;
            }
        }

        public int Level
        {
            get
            {
                // The average fraction times 65535, rounded by Convert.ToInt32; two members at 50
                // of 100 give 32767.5, which rounds to the even 32768.
                return System.Convert.ToInt32(this.CalculMiddleVolume());
            }

            set
            {
                double currentLevel = this.CalculMiddleVolume();
                // Delta is the requested change as a fraction of the full scale. Example of a
                // decrease: two members at 50 of 100 (current 32767.5) set to 16384 give delta
                // about -0.25 and a level ratio of 1 each, so each loses 25 and ends at 25.
                double delta = (System.Convert.ToDouble(value) - currentLevel) / System.Convert.ToDouble(this.Maximum);
                if (delta != 0)
                {
                    foreach (IVolume volume in this.List)
                    {
                        double percentageDelta = 0;
                        if (delta > 0)
                        {
                            percentageDelta = ((System.Convert.ToDouble(volume.Maximum) - System.Convert.ToDouble(volume.Level)) / System.Convert.ToDouble(volume.Maximum)) / ((System.Convert.ToDouble(this.Maximum) - currentLevel) / System.Convert.ToDouble(this.Maximum));
                        }
                        else
                        {
                            percentageDelta = (System.Convert.ToDouble(volume.Level) / System.Convert.ToDouble(volume.Maximum)) / (System.Convert.ToDouble(currentLevel) / System.Convert.ToDouble(this.Maximum));
                        }

                        // Example: 65535 max, current 32767, target 49151 gives delta 0.25; a
                        // member at 0 of 100 gets headroom ratio 1/0.5 = 2, adding about 50.
                        volume.Level += System.Convert.ToInt32(percentageDelta * delta * System.Convert.ToDouble(volume.Maximum));
                    }
                }
            }
        }

        public bool CanChange
        {
            get
            {
                bool result = false;
                foreach (IVolume volume in this.List)
                {
                    // True when at least one member can change; an empty group gives false.
                    result |= volume.CanChange;
                }

                return result;
            }
        }

        public bool Mute
        {
            // Reads true when any member is muted; writing sets the same value on every member.
            get
            {
                bool result = false;
                foreach (IVolume volume in this.List)
                {
                    result |= volume.Mute;
                }

                return result;
            }

            set
            {
                foreach (IVolume volume in this.List)
                {
                    volume.Mute = value;
                }
            }
        }

        public string VolumeName
        {
            get
            {
                return m_name;
            }
        }

        private double CalculMiddleVolume()
        {
            double middleVolume = 0;
            foreach (IVolume volume in this.List)
            {
                middleVolume += System.Convert.ToDouble(volume.Level) / System.Convert.ToDouble(volume.Maximum);
            }

            // An empty group reads 0, and the setter then has no member to change.
            if (this.List.Count == 0)
            {
                return 0;
            }

            return (middleVolume / System.Convert.ToDouble(this.List.Count)) * this.Maximum;
        }
    }
}
