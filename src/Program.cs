/*
 * Entry point that reads the schema text from Demo.mass in the working directory, parses it with
 * the ANTLR lexer and parser starting at the sys rule, and compiles the resulting Model_System.
 */
using System;

using Antlr.Runtime;
using System.IO;


namespace MassSHARD
{
    class Program
    {
        static void Main(string[] args)
        {
            String test = " table Friend { auto key id; int x; int y; } group Primary on users { Friend with id; }";

            StreamReader sr = new StreamReader("Demo.mass");
            test = sr.ReadToEnd();
            sr.Close();

            MassSHARD.Model.ShardlingParser parser = new MassSHARD.Model.ShardlingParser(new CommonTokenStream(new MassSHARD.Model.ShardlingLexer(new ANTLRStringStream(test))));

            MassSHARD.Model.Model_System sys = parser.sys();


            sys.Compile();
        }
    }
}
