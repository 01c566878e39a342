// Stand-in for UnityEngine.WWWForm (engine stand-in, not Unity): url-encoded fields, multipart once binary data is added.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Web;

namespace UnityEngine
{
    public class WWWForm
    {
        readonly List<(string name, byte[] data, string fileName, string mimeType)> fields = new List<(string, byte[], string, string)>();
        readonly string boundary = "----StandInBoundary" + Guid.NewGuid().ToString("N");
        bool multipart;

        public void AddField(string fieldName, string value) { AddField(fieldName, value, Encoding.UTF8); }

        public void AddField(string fieldName, string value, Encoding e)
        {
            fields.Add((fieldName, e.GetBytes(value ?? ""), null, null));
        }

        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }

        public void AddBinaryData(string fieldName, byte[] contents, string fileName = null, string mimeType = null)
        {
            multipart = true;
            fields.Add((fieldName, contents, fileName ?? fieldName + ".dat", mimeType ?? "application/octet-stream"));
        }

        public Dictionary<string, string> headers
        {
            get
            {
                var h = new Dictionary<string, string>();
                h["Content-Type"] = multipart ? "multipart/form-data; boundary=" + boundary : "application/x-www-form-urlencoded";
                return h;
            }
        }

        public byte[] data
        {
            get
            {
                var body = new MemoryStream();
                void Put(string s) { byte[] b = Encoding.UTF8.GetBytes(s); body.Write(b, 0, b.Length); }
                for (int i = 0; i < fields.Count; i++)
                {
                    var f = fields[i];
                    if (!multipart)
                    {
                        Put((i > 0 ? "&" : "") + HttpUtility.UrlEncode(f.name) + "=" + HttpUtility.UrlEncode(f.data));
                        continue;
                    }
                    Put("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + f.name + "\"");
                    if (f.fileName != null) Put("; filename=\"" + f.fileName + "\"\r\nContent-Type: " + f.mimeType);
                    else Put("\r\nContent-Type: text/plain; charset=\"utf-8\"");
                    Put("\r\n\r\n");
                    body.Write(f.data, 0, f.data.Length);
                    Put("\r\n");
                }
                if (multipart) Put("--" + boundary + "--\r\n");
                return body.ToArray();
            }
        }
    }
}
