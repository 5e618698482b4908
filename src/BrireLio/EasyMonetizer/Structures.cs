/*
 * Four serializable value types describe ad slots for the banner, interstitial, rewarded and
 * native formats. Each pairs an Alt flag and an Index with a primary and a secondary network,
 * drawn from a nested enum of that format's networks. The structs hold no logic, and their
 * constructors only copy their arguments. Odin Inspector column widths shape how lists of them
 * appear as inspector tables. Each enum sets NONE to 0, so a default-initialized entry names no
 * network in either slot.
 */
using Sirenix.OdinInspector;
using System;

namespace BrireLio.EasyMonetizer
{
    /// <summary>
    /// Being Serializable lets Unity store these fields in scene or asset data; enum fields are
    /// stored by numeric value, so renumbering a member changes what saved entries mean.
    /// </summary>
    [Serializable]
    public struct BannerAdSequence
    {
        /// <summary>
        /// Fixed, non-resizable widths of 30, 50 and 180 keep the Alt, Index and primary columns
        /// compact; SecondaryNetwork carries no width attribute of its own.
        /// </summary>
        [TableColumnWidth(30, Resizable = false)]
        public bool Alt;
        [TableColumnWidth(50, Resizable = false)]
        public int Index;
        [TableColumnWidth(180, Resizable = false)]
        public AdvertType PrimaryNetwork;
        public AdvertType SecondaryNetwork;

        /// <summary>
        /// Assigns every field, as a struct constructor must before it returns.
        /// </summary>
        public BannerAdSequence(bool alt, int index, AdvertType primaryNetwork, AdvertType secondaryNetwork)
        {
            this.Alt = alt;
            this.Index = index;
            this.PrimaryNetwork = primaryNetwork;
            this.SecondaryNetwork = secondaryNetwork;
        }

        /// <summary>
        /// Values are explicit and skip 2, so the numbers are not positions in the list.
        /// </summary>
        public enum AdvertType
        {
            ADMOBBANNER = 1,
            FACEBOOKBANNER = 3,
            UNITYADSBANNER = 4,
            NONE = 0
        }
    }

    [Serializable]
    public struct InterstitialAdSequence
    {
        [TableColumnWidth(30, Resizable = false)]
        public bool Alt;
        [TableColumnWidth(50, Resizable = false)]
        public int Index;
        [TableColumnWidth(180, Resizable = false)]
        public AdvertType PrimaryNetwork;
        public AdvertType SecondaryNetwork;

        public InterstitialAdSequence(bool alt, int index, AdvertType primaryNetwork, AdvertType secondaryNetwork)
        {
            this.Alt = alt;
            this.Index = index;
            this.PrimaryNetwork = primaryNetwork;
            this.SecondaryNetwork = secondaryNetwork;
        }

        /// <summary>
        /// Members are declared out of numeric order; only the assigned values matter for stored
        /// data.
        /// </summary>
        public enum AdvertType
        {
            ADCOLONYVIDEOINTERSTITIAL = 2,
            ADMOBSTATICNTERSTITIAL = 1,
            FACEBOOKINTERSTITIAL = 4,
            NONE = 0,
            UNITYADSVIDEOINTERSTITIAL = 6,
            VUNGLEVIDEOINTERSTITIAL = 7
        }
    }

    [Serializable]
    public struct RewardedAdSequence
    {
        [TableColumnWidth(30, Resizable = false)]
        public bool Alt;
        [TableColumnWidth(50, Resizable = false)]
        public int Index;
        [TableColumnWidth(180, Resizable = false)]
        public AdvertType PrimaryNetwork;
        public AdvertType SecondaryNetwork;

        public RewardedAdSequence(bool alt, int index, AdvertType primaryNetwork, AdvertType secondaryNetwork)
        {
            this.Alt = alt;
            this.Index = index;
            this.PrimaryNetwork = primaryNetwork;
            this.SecondaryNetwork = secondaryNetwork;
        }

        /// <summary>
        /// The numbers 2 and 4 are unused here.
        /// </summary>
        public enum AdvertType
        {
            ADMOBREWARDEDVIDEO = 1,
            FACEBOOKREWARDEDVIDEO = 3,
            NONE = 0,
            UNTIYADSREWARDEDVIDEO = 5,
            VUNGLEREWARDEDVIDEO = 6
        }
    }

    [Serializable]
    public struct NativeAdSequence
    {
        [TableColumnWidth(30, Resizable = false)]
        public bool Alt;
        [TableColumnWidth(50, Resizable = false)]
        public int Index;
        [TableColumnWidth(180, Resizable = false)]
        public AdvertType PrimaryNetwork;
        public AdvertType SecondaryNetwork;

        public NativeAdSequence(bool alt, int index, AdvertType primaryNetwork, AdvertType secondaryNetwork)
        {
            this.Alt = alt;
            this.Index = index;
            this.PrimaryNetwork = primaryNetwork;
            this.SecondaryNetwork = secondaryNetwork;
        }

        /// <summary>
        /// Only one network besides NONE can be chosen for native ads.
        /// </summary>
        public enum AdvertType
        {
            FACEBOOKNATIVEAD = 1,
            NONE = 0
        }
    }
}
