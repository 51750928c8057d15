//--- Stand-in für den Spielserver: nicht Teil des Projekts, nur damit der Client etwas zum Verbinden hat.
//--- Lauscht auf 127.0.0.1 am Port aus dem Argument, nimmt beliebig viele Clients an, gibt aus, was
//--- ankommt (die ersten 16 Bytes einer Verbindung als Passwort-Hash in Hex, alles danach als Text),
//--- und schickt jeden empfangenen Text an alle verbundenen Clients zurück. Kein Login, keine Spielregeln.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace GameServer
{
    class Program
    {
        static List<NetworkStream> Clients = new List<NetworkStream>();

        static void Main(string[] args)
        {
            TcpListener Server = new TcpListener(IPAddress.Loopback, Convert.ToInt32(args[0]));
            Server.Start();
            Console.WriteLine("Stand-in Spielserver auf 127.0.0.1:" + args[0]);

            while (true)
            {
                TcpClient client = Server.AcceptTcpClient();
                new Thread(() => Verbindung(client)) { IsBackground = true }.Start();
            }
        }

        //--- Eine Verbindung: erst der Hash, dann Texte an alle
        static void Verbindung(TcpClient client)
        {
            NetworkStream stream = client.GetStream();
            try
            {
                byte[] Hash = new byte[16];
                stream.ReadExactly(Hash);
                Console.WriteLine("Passwort-Hash: " + Convert.ToHexString(Hash).ToLower());

                lock (Clients)
                {
                    Clients.Add(stream);
                }

                byte[] Puffer = new byte[4096];
                int    Anzahl;
                while ((Anzahl = stream.Read(Puffer, 0, Puffer.Length)) > 0)
                {
                    Console.WriteLine(Encoding.ASCII.GetString(Puffer, 0, Anzahl));
                    lock (Clients)
                    {
                        foreach (NetworkStream Empfaenger in Clients)
                        {
                            try
                            {
                                Empfaenger.Write(Puffer, 0, Anzahl);
                            }
                            catch
                            {
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            lock (Clients)
            {
                Clients.Remove(stream);
            }
            client.Close();
        }
    }
}
