/*
 * Groups a web request, its response and response stream with a 1024-byte read buffer and a text
 * builder, so they can be passed around as one object.
 */
using System.Text;
using System.IO;
using System.Net;

namespace ChapterMaster
{
    public class RequestState
    {
        // This class stores the State of the request.
        const int BUFFER_SIZE = 1024;
        public StringBuilder requestData;
        public byte[] bufferRead;
        public WebRequest request;
        public WebResponse response;
        public Stream responseStream;

        public RequestState()
        {
            bufferRead = new byte[BUFFER_SIZE];
            requestData = new StringBuilder("");
            request = null;
            response = null;
            responseStream = null;
        }
    }
}
