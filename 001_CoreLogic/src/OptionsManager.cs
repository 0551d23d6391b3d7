/*
 * Keeps the current options and notifies subscribers when they change. GetOptions returns a copy
 * of the stored options. UpdateOptions raises OptionsChanged with the new and previous options
 * before storing a copy of the new ones, and ForceNotifyOptionsSubscribers re-sends the stored
 * options with no previous set. SaveOptions and LoadOptions write and read the options as indented
 * XML through DataContractSerializer. _options starts null, so LoadOptions or UpdateOptions has to
 * run before GetOptions is called.
 */
using System;
using System.IO;
using System.Xml;
using System.Threading;
using System.Runtime.Serialization;

using Core.Logic.Options;

namespace Core.Logic
{
    public class OptionsManager
    {
        public class OptionsChangedEventArgs : EventArgs
        {
            /// <summary>
            /// Both fields are readonly, so a handler cannot swap the options another handler will
            /// see.
            /// </summary>
            public readonly Options.Options NewOptions;
            public readonly Options.Options OldOptions;

            public OptionsChangedEventArgs(Options.Options newOptions, Options.Options oldOptions)
            {
                NewOptions = newOptions;
                OldOptions = oldOptions;
            }
        }

        public delegate void OptionsChangedEventHandler(object sender, OptionsChangedEventArgs e);

        private Options.Options _options = null;

        public Options.Options GetOptions()
        {
            return _options.Clone();
        }

        public void UpdateOptions(Options.Options newOptions)
        {
            // Handlers run before the stored value changes, so during the event GetOptions still
            // returns the old settings; they receive the caller's own object and the stored
            // instance.
            OnOptionsChanged(newOptions, _options);

            // A copy is stored so that later edits the caller makes to newOptions do not reach the
            // stored settings.
            _options = newOptions.Clone();
        }

        public void ForceNotifyOptionsSubscribers()
        {
            // Passes the stored instance itself rather than a copy, with null as the old options,
            // so handlers must allow a null OldOptions.
            OnOptionsChanged(_options, null);
        }

        public void SaveOptions(string path)
        {
            XmlWriterSettings settings = new XmlWriterSettings() { Indent = true };
            using (XmlWriter writer = XmlWriter.Create(path, settings))
            {
                DataContractSerializer ds = new DataContractSerializer(typeof(Options.Options));
                ds.WriteObject(writer, _options);
            }
        }

        public void LoadOptions(string path)
        {
            using (XmlReader reader = XmlReader.Create(path))
            {
                DataContractSerializer ds = new DataContractSerializer(typeof(Options.Options));
                // Replaces the stored options without raising OptionsChanged; subscribers hear
                // about loaded options only through ForceNotifyOptionsSubscribers.
                _options = (Options.Options)ds.ReadObject(reader);
            }
        }

        #region Options Changed Event
        private OptionsChangedEventHandler mOptionsChanged;

        public event OptionsChangedEventHandler OptionsChanged
        {
            add
            {
                // Compare-and-swap loop: if another thread changes mOptionsChanged between reading
                // p and the exchange, CompareExchange returns that newer list and the loop retries
                // with it, so no concurrent subscription is lost.
                OptionsChangedEventHandler handler = mOptionsChanged;
                OptionsChangedEventHandler p;
                do
                {
                    p = handler;
                    OptionsChangedEventHandler n = (OptionsChangedEventHandler)Delegate.Combine(p, value);
                    handler = Interlocked.CompareExchange<OptionsChangedEventHandler>(ref mOptionsChanged, n, p);
                }
                while (!ReferenceEquals(handler, p));
            }

            remove
            {
                // Same retry loop as add but removes value; removing a handler that was never
                // added leaves the list as it was.
                OptionsChangedEventHandler handler = mOptionsChanged;
                OptionsChangedEventHandler p;
                do
                {
                    p = handler;
                    OptionsChangedEventHandler n = (OptionsChangedEventHandler)Delegate.Remove(p, value);
                    handler = Interlocked.CompareExchange<OptionsChangedEventHandler>(ref mOptionsChanged, n, p);
                }
                while (!ReferenceEquals(handler, p));
            }
        }

        public void OnOptionsChanged(Options.Options newOptions, Options.Options oldOptions)
        {
            // Raises only when there is at least one subscriber, and each handler runs
            // synchronously on the calling thread.
            if (mOptionsChanged != null)
            {
                mOptionsChanged(this, new OptionsChangedEventArgs(newOptions, oldOptions));
            }
        }

        #endregion
    }
}
