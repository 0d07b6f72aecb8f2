namespace Vector.CANalyzer.Serialization
{
    using System;

    /// <summary>
    /// Marks an event class with the version of the layout it stores now. VersionHelper reads the
    /// three numbers into a System.Version.
    /// </summary>
    public class Versionable : Attribute
    {
        private readonly int mMajor;
        private readonly int mMinor;
        private readonly int mPatch;

        public Versionable(int major, int minor, int patch)
        {
            this.mMajor = major;
            this.mMinor = minor;
            this.mPatch = patch;
        }

        public int Major
        {
            get
            {
                return this.mMajor;
            }
        }

        public int Minor
        {
            get
            {
                return this.mMinor;
            }
        }

        public int Patch
        {
            get
            {
                return this.mPatch;
            }
        }
    }

    /// <summary>
    /// The version type that older documents stored under "SerializationVersion". It does not
    /// convert to System.Version, so such a document fails the first read of the loading
    /// constructor and is read through this type instead. Two versions are equal when their three
    /// numbers are.
    /// </summary>
    [Serializable]
    public class SerializationVersion
    {
        private int mMajor;
        private int mMinor;
        private int mPatch;

        public SerializationVersion(int major, int minor, int patch)
        {
            this.mMajor = major;
            this.mMinor = minor;
            this.mPatch = patch;
        }

        public static SerializationVersion MakeVersion(int major, int minor, int patch)
        {
            return new SerializationVersion(major, minor, patch);
        }

        public static bool operator ==(SerializationVersion left, SerializationVersion right)
        {
            if (ReferenceEquals(left, null) || ReferenceEquals(right, null))
            {
                return ReferenceEquals(left, right);
            }
            return left.mMajor == right.mMajor && left.mMinor == right.mMinor && left.mPatch == right.mPatch;
        }

        public static bool operator !=(SerializationVersion left, SerializationVersion right)
        {
            return !(left == right);
        }

        public override bool Equals(object obj)
        {
            return this == (obj as SerializationVersion);
        }

        public override int GetHashCode()
        {
            return (this.mMajor << 16) ^ (this.mMinor << 8) ^ this.mPatch;
        }
    }
}
