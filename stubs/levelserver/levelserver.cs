// Stand-in for the Alonet level server (a game's server, not to be had): on http://levelserver.example/ (which /etc/hosts
// points at 127.0.0.1) it serves GET /alonet/files.txt (the number of levels) and GET /alonet/N.txt from its folder
// alonet/, and stores the body of a POST to /alonet/ as the next N.txt, raising the count in files.txt.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace levelserver
{
    public static class server
    {
        static void Main(string[] args)
        {
            HttpListener listener = Start(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "alonet"));
            Console.WriteLine("Level server on http://levelserver.example/alonet/");
            while (listener.IsListening) Thread.Sleep(1000);
        }

        public static HttpListener Start(string folder)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://levelserver.example:80/alonet/");
            listener.Start();
            Thread thread = new Thread(delegate()
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = listener.GetContext(); }
                    catch (HttpListenerException) { return; }
                    catch (ObjectDisposedException) { return; }
                    Answer(context, folder);
                }
            });
            thread.IsBackground = true;
            thread.Start();
            return listener;
        }

        static void Answer(HttpListenerContext context, string folder)
        {
            string reply = null;
            string name = Path.GetFileName(context.Request.Url.AbsolutePath);
            lock (typeof(server))
            {
                if (context.Request.HttpMethod == "POST")
                {
                    int count = Convert.ToInt32(File.ReadAllText(Path.Combine(folder, "files.txt")).Trim());
                    using (StreamReader body = new StreamReader(context.Request.InputStream))
                    {
                        File.WriteAllText(Path.Combine(folder, count + ".txt"), body.ReadToEnd());
                    }
                    File.WriteAllText(Path.Combine(folder, "files.txt"), (count + 1) + "\n");
                    reply = Convert.ToString(count);
                }
                else if (name != "" && File.Exists(Path.Combine(folder, name)))
                {
                    reply = File.ReadAllText(Path.Combine(folder, name));
                }
            }
            if (reply == null) context.Response.StatusCode = 404;
            byte[] data = Encoding.UTF8.GetBytes(reply ?? "not found");
            context.Response.OutputStream.Write(data, 0, data.Length);
            context.Response.Close();
        }
    }
}
