using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TelvaRia.Net.Tests
{
    /// <summary>
    /// Opens the API interface as Form1 does, on a sample format file set in the registry first so
    /// that no file dialog opens, and records the messages it sends to the form's callback.
    /// </summary>
    class Board : IDisposable
    {
        const string ApiKey = @"SOFTWARE\Foresight\IDEA\TelvaRia.Net\API_Settings";
        public readonly List<(MESSAGE_FROM_IDEA_INTERFACE Message, object Data)> Messages = new List<(MESSAGE_FROM_IDEA_INTERFACE, object)>();
        public readonly IdeaInterface_API Idea;

        static Board()
        {
            Logger.FileLoggerOn = false;
        }

        public static string Chp(string name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "formats", name);
        }

        public Board(string chp = "640x480.chp", Action<RegistryKey> settings = null)
        {
            // A window left open by a failed test still holds the board, and a second claim waits on a message box.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                form.Close();
            }
            Registry.CurrentUser.DeleteSubKeyTree(ApiKey, false);
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(ApiKey))
            {
                key.SetValue("VideoFormatFile", Path.IsPathRooted(chp) ? chp : Chp(chp));
                settings?.Invoke(key);
            }
            Idea = new IdeaInterface_API(OnMessage, new PictureBox(), null);
            Assert.True(Idea.Open());
        }

        public IdeaDevice_API Device
        {
            get { return (IdeaDevice_API)Idea.Device[1]; }
        }

        void OnMessage(MESSAGE_FROM_IDEA_INTERFACE message, object data)
        {
            lock (Messages)
            {
                Messages.Add((message, data));
            }
        }

        /// <summary>
        /// Waits up to five seconds for a message and returns its data.
        /// </summary>
        public object WaitFor(MESSAGE_FROM_IDEA_INTERFACE message)
        {
            for (int i = 0; i < 100; i++)
            {
                lock (Messages)
                {
                    foreach (var m in Messages.Where(m => m.Message == message))
                    {
                        return m.Data ?? message;
                    }
                }
                Thread.Sleep(50);
            }
            throw new TimeoutException(message.ToString());
        }

        public void Dispose()
        {
            Idea.Close();
        }
    }
}
