/*
 * Plain data shapes for a fault string and a status-code error message.
 */
namespace OS
{
    public class fault
    {
        public string faultstring;        
    }

    public class error
    {
        public string statuscode;
        public string message;
    }
}
