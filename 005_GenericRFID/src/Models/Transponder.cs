using System;
using System.Text;
using Generic_RFID.Utilities;

namespace Generic_RFID.Models
{
    /// <summary>
    /// Represents a read transponder
    /// </summary>
    public class Transponder
    {
        /// <summary>
        /// A custom name/tag, given by the user
        /// </summary>
        public string CustomName { get; set; }
        /// <summary>
        /// The complete transponder id
        /// </summary>
        public byte[] ID { get; set; }
        /// <summary>
        /// The type of transponder being used
        /// </summary>
        public TransponderType Type { get; set; }

        /// <summary>
        /// A zero type byte is taken as Trovan Unique, not as the NULL type, so a reader that sends
        /// no type still gets a usable type.
        /// </summary>
        public Transponder(byte[] id, byte type, string customName = null)
        {
            this.ID = id;
            if (type != 0)
            {
                this.Type = new TransponderType(type);
            }
            else
            {
                this.Type = new TransponderType("trovan unique");
            }
            this.CustomName = customName;
        }

        /// <summary>
        /// With no type byte the type is always Trovan Unique.
        /// </summary>
        public Transponder(byte[] id, string customName = null)
        {
            this.ID = id;
            this.Type = new TransponderType("trovan unique");
            this.CustomName = customName;
        }

        /// <summary>
        /// A friendly and human readable string of the id. 
        /// This id will be formatted nicely based on the type and if it is hex or not.
        /// </summary>
        public string FriendlyString
        {
            get
            {
                StringBuilder sb = new StringBuilder();

                // Each byte becomes two uppercase hex digits, so a 3-byte ID {0x01, 0xAB, 0x0F}
                // gives "01AB0F".
                foreach (byte b in ID)
                {
                    sb.Append(b.ToString("X2"));
                }
                string friendly = sb.ToString();

                /* If not hex, the fourth character is replaced by a space 
                 * to separate the country component.
                 */
                if (! Type.IsHex()) {
                    // Needs at least four characters, so an ID of one byte throws here. For
                    // example "1230000000000001" becomes "123 000000000001".
                    friendly = friendly.Substring(0, 3) + " " + friendly.Substring(4);
                }

                return friendly;
            }
        }

        /// <summary>
        /// Returns a human readable string containing only the id and transponder type
        /// </summary>
        /// <returns>String</returns>
        public override string ToString()
        {
            // Gives the type name, then ": ", then the friendly ID, for example "Trovan Unique:
            // 0102030405".
            StringBuilder sb = new StringBuilder();
            sb.Append(this.Type);
            sb.Append(": ");
            sb.Append(this.FriendlyString);
            return sb.ToString();
        }
    }
}
