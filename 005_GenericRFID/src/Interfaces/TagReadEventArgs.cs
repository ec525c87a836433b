using Generic_RFID.Models;
using Generic_RFID.Utilities;

namespace Generic_RFID.Interfaces
{
    /// <summary>
    /// Carries a read transponder. Unit is left at 0 unless a subclass sets it.
    /// </summary>
    public class TagReadEventArgs
    {
        /// <summary>
        /// Info about the read tag
        /// </summary>
        public Transponder TagInfo { get; protected set; }

        public TagReadEventArgs( Transponder tag)
        {
            this.TagInfo = tag;
        }

        /// <summary>
        /// Passing a type byte of 0 gives Trovan Unique, following the Transponder constructor.
        /// </summary>
        public TagReadEventArgs( byte[] tagID, byte tagType)
        {
            this.TagInfo = new Transponder(tagID, tagType);
        }

        /// <summary>
        /// The unit the tag was read by
        /// </summary>
        public byte Unit { get; protected set; }
    }
}
