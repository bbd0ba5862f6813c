/*
 * Declares the Soft class, whose shown content is one static object field, locker.
 */
using System.Management;
using System.Windows.Forms;

namespace garretor
{
    public class Soft
    {
        private static object locker;
    }
}
