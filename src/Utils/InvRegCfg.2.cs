namespace Telbetec.Utils
{
    static class InvRegCfg
    {
         static string cfgFileValue;

         static InvRegCfg()
        {
            DirectRefundMode = MyConfiguration.FindCmdLineArg("/directrefund");
            WarningRefundMode = MyConfiguration.FindCmdLineArg("/warning");
            CommandLineConfig = DirectRefundMode || WarningRefundMode;
            }

        public static bool DirectRefundMode { get; private set; }
        public static bool WarningRefundMode { get; private set; }

        // Property to negate the DirectRefundMode setter.
        public static bool PaymentRefundMode { get { return (!DirectRefundMode); } }
        public static bool CommandLineConfig { get; private set; }

        public static string CfgFileValue
        {
            get { return InvRegCfg.cfgFileValue; }
            set
            {
                cfgFileValue = value;
                if (CommandLineConfig)
                {
                    return;
                }
                try
                {
                    int cfgValue = int.Parse(value);
                    if (cfgValue < 1 || cfgValue > 3)
                    {
                        return;
                    }
                    DirectRefundMode = (cfgValue < 3);
                    WarningRefundMode = (cfgValue == 2);
                }
                catch
                {

                }
            }
        }


    }
}
