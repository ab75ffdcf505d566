// Stand-in for the game's online score server, which cannot be had here: a console program on loopback that keeps
// the scores in memory and answers score.jsp, GetDC and getDiem as the game asks them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace ScoreServer
{
    public static class Program
    {
        private const int PageSize = 30;

        /// <summary>
        /// One entry per game and mark: the latest name and email, the highest score.
        /// </summary>
        private sealed class Entry
        {
            public int id;
            public string name, email, mark;
            public int score;
        }

        /// <summary>
        /// dotnet run --project stubs/ScoreServer -- PORT
        /// </summary>
        public static void Main(string[] args)
        {
            Start(int.Parse(args[0]));
            Console.WriteLine("score server on http://127.0.0.1:" + args[0] + "/");
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Listens on http://127.0.0.1:PORT/ and answers in the background until the listener stops; each server
        /// starts with no scores.
        /// </summary>
        public static HttpListener Start(int port)
        {
            Dictionary<(string, string), Entry> entries = new Dictionary<(string, string), Entry>();
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Task.Run(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try
                    {
                        context = listener.GetContext();
                    }
                    catch (HttpListenerException)
                    {
                        return;
                    }
                    Answer(context, entries);
                }
            });
            return listener;
        }

        private static void Answer(HttpListenerContext context, Dictionary<(string game, string mark), Entry> entries)
        {
            var query = context.Request.QueryString;
            string game = query["game_id"], answer;
            lock (entries)
            {
                switch (context.Request.Url.AbsolutePath)
                {
                    case "/sc/score.jsp":
                        if (!entries.TryGetValue((game, query["mark"]), out Entry entry))
                        {
                            entry = new Entry { id = entries.Count + 1, mark = query["mark"], score = int.MinValue };
                            entries[(game, entry.mark)] = entry;
                        }
                        entry.name = query["name"];
                        entry.email = query["email"];
                        entry.score = Math.Max(entry.score, int.Parse(query["score"]));
                        answer = "OK";
                        break;
                    case "/sc/GetDC":
                        Entry[] ranked = entries.Where(e => e.Key.game == game).Select(e => e.Value)
                            .OrderByDescending(e => e.score).ThenBy(e => e.id).ToArray();
                        int page = int.Parse(query["page"]);
                        answer = new XElement("results", new XAttribute("count", ranked.Length),
                            ranked.Select((e, i) => new XElement("items", new XElement("id", e.id), new XElement("name", e.name),
                                new XElement("score", e.score), new XElement("email", e.email), new XElement("mark", e.mark),
                                new XElement("pos", i + 1))).Skip((page - 1) * PageSize).Take(PageSize)).ToString();
                        break;
                    case "/sc/getDiem":
                        answer = entries.TryGetValue((game, query["mark"]), out Entry mine) ? mine.score.ToString() : "0";
                        break;
                    default:
                        context.Response.StatusCode = 404;
                        answer = "not found";
                        break;
                }
            }
            byte[] body = Encoding.UTF8.GetBytes(answer);
            context.Response.ContentType = "text/plain; charset=utf-8";
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }
}
