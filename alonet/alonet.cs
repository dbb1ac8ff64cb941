using System;
using System.IO;
using System.Net;

namespace Prova
{
    // Alonet's uploader: the editor saves the level as temp.txt in the game's folder and starts this program there,
    // which sends it to the level server and says whether it went.
    static class alonet
    {
        static int Main()
        {
            try
            {
                string answer = new WebClient().UploadString("http://levelserver.example/alonet/", File.ReadAllText("temp.txt"));
                Console.WriteLine("Level uploaded to Alonet as " + answer + ".txt");
                return 0;
            }
            catch (Exception e)
            {
                Console.WriteLine("Upload failed: " + e.Message);
                return 1;
            }
        }
    }
}
