/*
 * Contract for a tag reader; in the shown readers, Connect and Disonnect only set a state that a
 * timer acts on, and events go through SynchronizingObject when it is set.
 */
using System;
using System.ComponentModel;


namespace TELLETIA.Lorbevio.StickReaders {

    public interface IStickReader {

        event StickReaderTagRecievedEventHandler TagRecieved;

        event EventHandler StickReaderConnected;
        event EventHandler StickReaderDisconnected;

        ISynchronizeInvoke SynchronizingObject { get; set; }

        Boolean Connect();
        Boolean Disonnect();

    }

    public delegate void StickReaderTagRecievedEventHandler( object sender, StickReaderTagRecievedEventArgs e );

}
