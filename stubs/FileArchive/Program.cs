// Stand-in for the photo file archive web server: stores, serves and deletes files by ?filename= under <dir>/<folder>.
using System.Net;

int port = 18080;
string dir = "archive";
for (int i = 0; i + 1 < args.Length; i++)
{
    if (args[i] == "--port") port = int.Parse(args[i + 1]);
    if (args[i] == "--dir") dir = args[i + 1];
}
dir = Path.GetFullPath(dir);
Directory.CreateDirectory(dir);

var listener = new HttpListener();
listener.Prefixes.Add($"http://127.0.0.1:{port}/");
listener.Start();
Console.WriteLine($"file archive on 127.0.0.1:{port}, files in {dir}");

while (true)
{
    HttpListenerContext ctx = listener.GetContext();
    try { Handle(ctx); }
    catch (Exception ex) { Console.Error.WriteLine(ex.Message); try { ctx.Response.StatusCode = 500; } catch { } }
    finally { try { ctx.Response.Close(); } catch { } }
}

// The URL path is the archive folder; the file is <dir>/<folder>/<filename>. Names are reduced to plain
// file and folder names so a request cannot reach outside <dir>.
void Handle(HttpListenerContext ctx)
{
    var req = ctx.Request;
    var res = ctx.Response;
    string name = Path.GetFileName(req.QueryString["filename"] ?? "");
    if (name == "" || name == "." || name == "..")
    {
        res.StatusCode = 400;
        return;
    }
    string folder = dir;
    foreach (string part in req.Url.AbsolutePath.Split('/', StringSplitOptions.RemoveEmptyEntries))
    {
        string p = Uri.UnescapeDataString(part);
        if (p != "." && p != ".." && p.IndexOfAny(Path.GetInvalidFileNameChars()) < 0) folder = Path.Combine(folder, p);
    }
    string file = Path.Combine(folder, name);
    Console.WriteLine($"{req.HttpMethod} {file}");

    switch (req.HttpMethod)
    {
        case "GET":
        case "HEAD":
            if (!File.Exists(file)) { res.StatusCode = 404; return; }
            byte[] data = File.ReadAllBytes(file);
            res.ContentType = Path.GetExtension(name).ToLowerInvariant() switch
            {
                ".jpg" or ".jpeg" => "image/jpeg",
                ".png" => "image/png",
                ".bmp" => "image/bmp",
                _ => "application/octet-stream"
            };
            res.ContentLength64 = data.Length;
            if (req.HttpMethod == "GET") res.OutputStream.Write(data, 0, data.Length);
            break;
        case "POST":
        case "PUT":
            Directory.CreateDirectory(folder);
            using (var fs = File.Create(file)) req.InputStream.CopyTo(fs);
            res.StatusCode = 200;
            break;
        case "DELETE":
            if (!File.Exists(file)) { res.StatusCode = 404; return; }
            File.Delete(file);
            res.StatusCode = 200;
            break;
        default:
            res.StatusCode = 405;
            break;
    }
}
