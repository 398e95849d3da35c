/*
 * Declares WDrivers. Its PJS-prefixed driver initialisation, option reset and capability methods
 * and its constructor all have empty bodies, so every call returns at once and ignores the path,
 * timeout and capability arguments, with no side effects or errors.
 */
using System.Net.NetworkInformation;
using System.Net.WebSockets;
using System.Net.Sockets;


using System.Windows.Forms;
using TesterAt;
using System.Threading;

using System.IO.Ports; 



// ReSharper disable InconsistentNaming
// ReSharper disable UnusedMember.Global

namespace TesterAt
{
    public class WDrivers
    {


      
        public void PJSInitializeDriver(string strPath)
        {
           
        }


        public void PJSInitializeDriver(string strPath, int Timeout)
        {
            
        }

        public void PJSReInitializeOptions()
        {
           
        }

        public void PJSAddAdditionalCapability(string cap, string Name)
        {
            
        }

     


        public WDrivers()
        {
           
        
            

        }



    }
}
