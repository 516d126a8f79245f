/*
 * Carries one tag code to TagRecieved handlers; shown readers send 16 characters, zero-padded on
 * the left.
 */
using System;


namespace TELLETIA.Lorbevio.StickReaders {

    public class StickReaderTagRecievedEventArgs : EventArgs {

        public string TagCode { get; set; }

        public StickReaderTagRecievedEventArgs( string tagCode ) {
            TagCode = tagCode;
        }

    }

}
