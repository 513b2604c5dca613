using System;
using System.Linq;

namespace Telbetec.Utils
{
    class MyConfiguration
    {
        static MyConfiguration()
        {
            MyConfiguration.CmdLineArgs = null;
        }


        public static MyConfiguration CmdLineArgs { get; protected set; }


        // Methods 
        // Finds the command line argument
        public static bool FindCmdLineArg(string cmdLineArg)
        {
            if (CmdLineArgs == null)
            {
                return false;

            }
            return (CmdLineArgs.FindArgument(argToFind:cmdLineArg));
        }

        // Mediate over the command line arguments
        public static bool IsCmdLineArg(int argToTest, string valueToTest)
        {
            if (CmdLineArgs == null)
            {
                return false;
            }
            return CmdLineArgs.IsArgument(argToTest: argToTest, valueToTest: valueToTest);
        }
        // Sets the command line args...

        public static void SetCommandLineArguments(string[] cmdLineArgList)
        {
            CmdLineArgs =new MyConfiguration(configurationArguments: cmdLineArgList);
        }

        public MyConfiguration(string[] configurationArguments)
        {
            Arguments = configurationArguments;
            CaseSensitive = false;
        }

        public MyConfiguration(string[] configurationArguments, bool caseSensitive)
        {
            Arguments = configurationArguments;
            this.CaseSensitive = caseSensitive;
        }
    
        // Getters and setters
        private string[] Arguments { get; set; }
        public bool CaseSensitive { get; private set; }
        
        
        // Method to locate the argument...
        public bool FindArgument(string argToFind)
        {
            if (string.IsNullOrEmpty(value:argToFind))
            {
                return false;
            }
            if (Arguments == null )
            {
                return false;
            }
            if (this.CaseSensitive)
            {
                foreach (var arg in Arguments)
                {
                    if (argToFind == arg)
                    {
                        return true;
                    }
                }
            }
            else
            {
                foreach (var arg in Arguments)
                {
                    if (!string.IsNullOrEmpty(value: arg))
                    {
                        if (argToFind.Equals(value: arg
                            ,comparisonType:StringComparison.CurrentCultureIgnoreCase))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;

        }

        // Argument mediator method
        public bool IsArgument(int argToTest, string valueToTest)
        {
            if (this.Arguments == null)
            {
                return false;
            }
            if (argToTest < 0 || argToTest >= this.Count)
            {
                return false;

            }
            if (string.IsNullOrEmpty(valueToTest))
            {
                return (string.IsNullOrEmpty(value: this.Arguments[argToTest]));
            }
            return (this.CaseSensitive)
                    ? (valueToTest == this.Arguments[argToTest])
                    : ( valueToTest.Equals(value:this.Arguments[argToTest],
                                           comparisonType:StringComparison.CurrentCultureIgnoreCase));
                                           
        }

        // indexer
        public string this[int i]
        {
            get { return this.Arguments[i]; }
        }

        // Len of the arguments 
        public int Count
        {
            get { return this.Arguments.Length; }
        }
    }
}
