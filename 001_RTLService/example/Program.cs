using System;
using RTLService;

// Passes the first argument, else a line of standard input, to RTL.GetText and prints the result.
class Program
{
    static int Main(string[] args)
    {
        string input = args.Length > 0 ? args[0] : Console.ReadLine();
        try
        {
            Console.WriteLine(RTL.GetText(input));
            return 0;
        }
        catch (TypeInitializationException e)
        {
            Console.WriteLine(e.InnerException.Message);
            return 1;
        }
    }
}
