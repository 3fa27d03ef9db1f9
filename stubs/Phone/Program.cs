// The phone stand-in that hosts the app (Android's MainActivity and renderers), as a program:
// it starts the app and reads commands from stdin, printing the screen after each one.
// Usage: Phone [DATA_FOLDER]; the app finds the HR server through HRMS_SERVER.
using System;
using System.IO;

namespace Phone
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string dataFolder = args.Length > 0 ? args[0] : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "HRMSPhone");
            using (var phone = Handset.Start(dataFolder))
            {
                Console.WriteLine(phone.Screen());
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    line = line.Trim();
                    if (line.Length == 0)
                        continue;
                    if (line == "quit")
                        break;
                    try
                    {
                        Console.WriteLine(phone.Run(line));
                    }
                    catch (Exception e) when (e is InvalidOperationException || e is ArgumentException || e is FormatException || e is TimeoutException)
                    {
                        Console.WriteLine("?? " + e.Message);
                    }
                }
            }
            return 0;
        }
    }
}
