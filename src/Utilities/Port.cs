/*
 * Passes a port number to the owning form through addPortNum and keeps it as a string; getPortNum
 * returns null until setPortNum has been called.
 */
namespace Configure_Fennovik_License_Server.Utilities
{
    public class Port
    {
        private string eclport;

        private ConfigureServer callingform;

        public Port(ConfigureServer form1)
        {
            callingform = form1;
        }

        public void setPortNum(int port)
        {
            callingform.addPortNum(port);
            eclport = port.ToString();
        }

        public string getPortNum()
        {
            return eclport;
        }

    }
}
