/*
 * Reads this PC's MAC address and CPU id once, in the constructor, through Common helpers, and
 * exposes both as settable strings.
 */
using System.Net.NetworkInformation;
using System.Management;
using System.Runtime.CompilerServices;


namespace EltaFen
{
	/// <summary>
	/// 不同PC的硬件不一样,一个软件可以在所授权的PC中使用,而在其他PC中不能使用
	/// </summary>
	public class User_Hard_Info
    {
        private string mac;
        private string cpu;

        /// <summary>
        /// 获取网卡
        /// </summary>
		public string MAC
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return mac; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { mac = value; }
        }

        /// <summary>
        /// 获取Cpu
        /// </summary>
		public string CPU
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return cpu; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { cpu = value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public User_Hard_Info()
        {
            // Both values are read when the object is built, so later hardware changes are not
            // seen.
            mac = Common.GetMacAddress();
            cpu = Common.GetCPUID();
        }
    }
}
