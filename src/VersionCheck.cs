using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace ChapterMaster
{
    /// <summary>
    /// A version number such as 1.3.0, either given or asked of the vendor's web server.
    /// </summary>
    public class VersionCheck : IComparable<VersionCheck>
    {
        public delegate void GotVersionHandler();

        /// <summary>
        /// Raised, on a worker thread, when the server's reply is in.
        /// </summary>
        public event GotVersionHandler GotVersion;

        private int[] myParts = new int[0];
        private SynchronizationContext myContext;

        public VersionCheck()
        {
        }

        public VersionCheck(string version)
        {
            Parse(version);
        }

        private void Parse(string version)
        {
            var parts = new List<int>();
            foreach (string part in version.Trim().Split('.')) parts.Add(int.Parse(part));
            myParts = parts.ToArray();
        }

        /// <summary>
        /// Starts reading the version from url; the reply body is the version number.
        /// </summary>
        public void RequestCurrentVersion(string url)
        {
            myContext = SynchronizationContext.Current;
            var state = new RequestState();
            try
            {
                state.request = WebRequest.Create(url);
                state.request.BeginGetResponse(ResponseCallback, state);
            }
            catch (Exception e)
            {
                Fail(e);
            }
        }

        private void ResponseCallback(IAsyncResult result)
        {
            var state = (RequestState)result.AsyncState;
            try
            {
                state.response = state.request.EndGetResponse(result);
                state.responseStream = state.response.GetResponseStream();
                state.responseStream.BeginRead(state.bufferRead, 0, state.bufferRead.Length, ReadCallback, state);
            }
            catch (Exception e)
            {
                Fail(e);
            }
        }

        private void ReadCallback(IAsyncResult result)
        {
            var state = (RequestState)result.AsyncState;
            try
            {
                int read = state.responseStream.EndRead(result);
                if (read > 0)
                {
                    state.requestData.Append(Encoding.ASCII.GetString(state.bufferRead, 0, read));
                    state.responseStream.BeginRead(state.bufferRead, 0, state.bufferRead.Length, ReadCallback, state);
                    return;
                }
                state.responseStream.Close();
                state.response.Close();
                Parse(state.requestData.ToString());
            }
            catch (Exception e)
            {
                Fail(e);
                return;
            }
            GotVersion?.Invoke();
        }

        /// <summary>
        /// Only a check the user started hears that it failed; the message shows on the thread
        /// that asked.
        /// </summary>
        private void Fail(Exception e)
        {
            if (!Globals.ManualUpdateCheck) return;
            SendOrPostCallback tell = _ => MessageBox.Show("Unable to check for updates: " + e.Message, "Check for Updates");
            if (myContext != null) myContext.Post(tell, null);
            else tell(null);
        }

        /// <summary>
        /// Compares part by part as numbers; a missing part counts as 0.
        /// </summary>
        public int CompareTo(VersionCheck other)
        {
            for (int i = 0; i < Math.Max(myParts.Length, other.myParts.Length); i++)
            {
                int a = i < myParts.Length ? myParts[i] : 0;
                int b = i < other.myParts.Length ? other.myParts[i] : 0;
                if (a != b) return a.CompareTo(b);
            }
            return 0;
        }

        public override string ToString()
        {
            return string.Join(".", myParts);
        }
    }
}
