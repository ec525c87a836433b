/*
 * Tells whether a software trigger read a tag, carrying that read's tag info or null.
 */
namespace Generic_RFID.Utilities
{
    public class SoftwareTriggerResult : Interfaces.TagReadEventArgs
    {
        public bool TagRead { get; set; }

        public SoftwareTriggerResult(bool tagRead, Interfaces.TagReadEventArgs e) : base(e?.TagInfo)
        {
            TagRead = tagRead;
        }
    }
}
