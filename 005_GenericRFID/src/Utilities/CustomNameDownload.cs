/*
 * Downloads the custom names stored in a reader that supports them. Start checks the connection
 * and capability, starts a new list and sends "S". Every reply line starting with "S" reaches
 * ResponseReceivedHandler through the Communicator's ResponseReceived event; each one but the last
 * is parsed into a Transponder, and the closing "SOK" raises Finished with the list.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Generic_RFID.Utilities
{
    using System;
    using System.CodeDom;
    using System.Runtime.CompilerServices;
    using ReaderProcess;

    /// <summary>
    /// Collects the names the reader sends after "S", one reply line per name. It finishes when the
    /// "S" line "SOK" arrives.
    /// </summary>
    public class CustomNameDownload : BaseReaderProcess<object, List<Generic_RFID.Models.Transponder>>
    {
        /// <summary>
        /// Each Start begins a new list, so a second Start does not add to the list already handed
        /// to Finished.
        /// </summary>
        List<Models.Transponder> result = new List<Models.Transponder>();

        public CustomNameDownload(Communicator rfid) : base(rfid)
        {

        }
        /// <summary>
        /// Called from Communicator.DataReceived; the lock keeps calls from overlapping.
        /// </summary>
        public override void ResponseReceivedHandler(object sender, char[] data)
        {
            lock (this)
            {
                string response = new string(data);

                if (response.StartsWith(rfid.ConnectedReader.DownloadCustomNames))
                {
                    // S
                    // A name may itself contain "OK", so only the whole line ends the download.
                    if (response == rfid.ConnectedReader.DownloadCustomNames + rfid.ConnectedReader.CommandOk)
                    {
                        ProcessFinished(result);
                    }
                    else
                    {
                        // Worked example: "S05030A01Bob" gives type 0x05 and name length 3, so the
                        // name is the last three characters "Bob" and the ID is the 4 characters
                        // from position 5, "0A01", giving bytes 0x0A, 0x01.
                        var tagType = byte.Parse(response.Substring(1, 2), NumberStyles.HexNumber);
                        var nameLength = byte.Parse(response.Substring(3, 2), NumberStyles.HexNumber);


                        var customName = response.Substring(response.Length - nameLength);

                        var tagID = response.Substring(5, response.Length - nameLength - 5);
                        var tagIDBytes = new List<byte>();


                        string a = "";
                        // Characters are taken in pairs as hex bytes; an odd last character is
                        // dropped.
                        for (int i = 0; i < tagID.Length; i++)
                        {
                            if (i % 2 == 0)
                            {
                                a = tagID[i].ToString();
                            }
                            else
                            {
                                a += tagID[i].ToString();
                                tagIDBytes.Add(byte.Parse(a, NumberStyles.HexNumber));
                            }
                        }

                        Models.Transponder transponder = new Models.Transponder(tagIDBytes.ToArray(),tagType,customName);

                        result.Add(transponder);
                    }
                }

            }
        }

        public override void Start(object input = null)
        {
            if (!rfid.IsConnected)
                throw new InvalidOperationException("Communicator must be open.");

            if (!rfid.ConnectedReader.SupportsCustomNames)
                throw new InvalidOperationException("Connected reader must support custom names.");

            result = new List<Models.Transponder>();
            // DoCommand waits for the first "S" line and returns it, but the value is not needed
            // here: that line also comes through ResponseReceived and is parsed by the handler.
            rfid.DoCommand(rfid.ConnectedReader.DownloadCustomNames);
        }

        /// <summary>
        /// Tag frames play no part in the download.
        /// </summary>
        public override void TagReadHandler(object sender, Interfaces.TagReadEventArgs e)
        {
        }
    }
}
