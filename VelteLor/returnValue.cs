/*
 * Declares five named outcomes; with no explicit numbers, poolExist is 0 and success is 4.
 */
using System.Security.Principal;
using System.ServiceProcess;
using System.DirectoryServices;
using Microsoft.Web.Administration;

namespace VelteLor
{
    public enum returnValue
    {
        poolExist,
        entityExist,
        deletePoolErr,
        deleteEntityErr,
        success
    }
}
