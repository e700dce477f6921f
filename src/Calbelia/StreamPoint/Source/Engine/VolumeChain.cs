/*
 * Combines volumes into one IVolume on a 0 to 65535 scale, whose Level is the geometric mean of
 * each member's level divided by its maximum. Any member at zero therefore makes the whole chain
 * read zero. Setting Level moves each member so that the combined level approaches the requested
 * one, logging and skipping members that throw. Mute and CanChange combine members with a logical
 * OR on read.
 */
namespace Calbelia.StreamPoint.Source.Engine
{
    using System;
    using System.Collections;

    [Serializable]
    public class VolumeChain : System.Collections.CollectionBase, IVolume
    {
        [NonSerialized]
        static private Calbelia.Diagnostics.Log.Log Log = new Calbelia.Diagnostics.Log.Log();

        private string m_name;

        public VolumeChain(string name)
        {
            m_name = name;
        }

        public int Add (IVolume value)
        {
            return List.Add(value);
        }

        /// <summary>
        /// Adds raw member levels without dividing by each maximum, so when maximums differ it is
        /// not on the same scale as Level.
        /// </summary>
        public int VolumeSum
        {
            get
            {
                int result = 0;
                foreach (IVolume volume in this)
                {
                    result += volume.Level;
                }

                return result;
            }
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
                return System.Convert.ToInt32(this.CalculVolumeProduct());
            }

            set
            {
                // Values outside 0 to 65535 are ignored. The check also keeps the used denominator
                // positive: an increase needs the current level below Maximum, and a decrease
                // needs it above zero.
                if (value <= Maximum && value >= 0)
                {
                    double currentLevel = this.CalculVolumeProduct();
                    double delta = (System.Convert.ToDouble(value) - currentLevel) / System.Convert.ToDouble(Maximum);

                    if (delta != 0)
                    {
                        // to bring all percentage to same scalar, since each volume can have diff. max.
                        // max = MaxOfAllVolume/individual_volume_max
                        // apply max to delta%

                        foreach (IVolume volume in this.List)
                        {
                            try
                            {
                                double percentageDelta = 0;
                                // The formulas reduce to simple rules: raising moves each member
                                // by the fraction (value - current)/(Maximum - current) of its own
                                // headroom, and lowering scales each member's level by (value -
                                // current)/current. Example: one member at 50 of 100 reads
                                // 32767.5; setting 49151 adds about 25 (to 75), while setting
                                // 16384 removes about 25 (to 25).
                                if (delta > 0)
                                {
                                    percentageDelta = (System.Convert.ToDouble(Maximum) / System.Convert.ToDouble(volume.Maximum)) * ((System.Convert.ToDouble(volume.Maximum) - System.Convert.ToDouble(volume.Level)) / (System.Convert.ToDouble(Maximum) - currentLevel));
                                }
                                else
                                {
                                    percentageDelta = (System.Convert.ToDouble(Maximum) / System.Convert.ToDouble(volume.Maximum)) * (System.Convert.ToDouble(volume.Level) / System.Convert.ToDouble(currentLevel));
                                }

                                volume.Level += System.Convert.ToInt32(percentageDelta * delta * System.Convert.ToDouble(volume.Maximum));
                            }
                            catch (Exception e)
                            {
                                // A failing member is logged and the loop goes on, so the others
                                // are still adjusted.
                                Log.LogInfo("volume {0} is not accessible: {1}", volume.VolumeName, e.Message);
                            }
                        }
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
                    result |= volume.CanChange;
                }

                return result;
            }
        }

        public bool Mute
        {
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

        private double CalculVolumeProduct()
        {
            double volumeProduct = 1;

            foreach (IVolume volume in this.List)
            {
                volumeProduct *= System.Convert.ToDouble(volume.Level) / System.Convert.ToDouble(volume.Maximum);
            }

            // An empty chain reads 0 rather than the 65535 that the starting product of 1 would
            // give.
            if (this.List.Count == 0)
            {
                return 0;
            }

            return System.Math.Pow(volumeProduct, 1d / System.Convert.ToDouble(this.List.Count)) * System.Convert.ToDouble(this.Maximum);
        }
    }
}
