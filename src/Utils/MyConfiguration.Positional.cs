/*
 * Checks whether the argument at a given position equals a given value, either through the static
 * CmdLineArgs instance or through an instance built from a string array and a case-sensitivity
 * flag. IsCmdLineArg answers false until CmdLineArgs is assigned, then defers to IsArgument.
 */
using System;
using System.Linq;

namespace Telbetec.Utils
{
    partial class MyConfiguration
    {
        static MyConfiguration()
        {
            MyConfiguration.CmdLineArgs = null;
        }


        // Mediate over the command line arguments
        public static bool IsCmdLineArg(int argToTest, string valueToTest)
        {
            if (CmdLineArgs == null)
            {
                // With no CmdLineArgs instance, no position can match.
                return false;
            }
            return CmdLineArgs.IsArgument(argToTest: argToTest, valueToTest: valueToTest);
        }

        public MyConfiguration(string[] configurationArguments, bool caseSensitive)
        {
            arguments = configurationArguments;
            this.caseSensitive = caseSensitive;
        }

        // Argument mediator method
        public bool IsArgument(int argToTest, string valueToTest)
        {
            if (this.Arguments == null)
            {
                return false;
            }
            // A position outside 0..Count-1 gives false instead of an index error; with three
            // arguments, position 3 is rejected.
            if (argToTest < 0 || argToTest >= this.Count)
            {
                return false;

            }
            if (string.IsNullOrEmpty(valueToTest))
            {
                // A null or empty test value matches only a null or empty argument.
                return (string.IsNullOrEmpty(value: this.Arguments[argToTest]));
            }
            // The case-insensitive branch uses the current culture, so "ABC" matches "abc".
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
