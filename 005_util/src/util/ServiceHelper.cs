/*
 * Starts, stops, deletes and looks up Windows services by name. Start and stop go through
 * ServiceController and send a request only when the service is not already in the target state,
 * without waiting for it to get there. Deletion removes the service's key under
 * SYSTEM\CurrentControlSet\Services directly. IsExists searches the installed services.
 */
using System;
using System.ServiceProcess;
using Microsoft.Win32;
using System.Linq;

namespace util
{
    /// <summary>
    /// You can also use "sc" (it is a buildin command at Windows) 
    ///to do all what you can do at service manager
    ///eg. SC DELETE PROCMON.sys
    ///you can type "sc" to get a info of how to use it.
    /// </summary>
    public class ServiceHelper
    {
        /// <summary>
        /// 启动指定名称的服务
        /// </summary>
        /// <param name="serviceName"></param>
        public static void StartService(string serviceName)
        {
            using (ServiceController controller = new ServiceController(serviceName))
            {
                // Status is read first, so an already running service is left alone. A name with
                // no installed service makes this read throw.
                if (controller.Status != ServiceControllerStatus.Running)
                    controller.Start();
            }
        }

        /// <summary>
        /// 停止指定名称的服务
        /// </summary>
        /// <param name="serviceName"></param>
        public static void StopService(string serviceName)
        {
            using (ServiceController controller = new ServiceController(serviceName))
            {
                // A service that is already stopped is left alone; any other state, including a
                // pending one, gets a Stop request.
                if (controller.Status != ServiceControllerStatus.Stopped)
                    controller.Stop();
            }

        }


        /// <summary>
        /// 删除指定名称的服务
        /// </summary>
        /// <param name="serviceName"></param>
        public static void DeleteService(string serviceName)
        {
            RegistryKey hklm = Registry.LocalMachine;
            string regPath = @"SYSTEM\CurrentControlSet\Services";
            RegistryKey subk = hklm.OpenSubKey(regPath, true);
            if (subk == null)
                return;
            // A missing service key is a no-op; otherwise the whole key tree is removed.
            RegistryKey k = subk.OpenSubKey(serviceName);//是否存在此服务
            if (k != null)
            {
                k.Close();
                subk.DeleteSubKeyTree(serviceName);
            }
            subk.Close();

        }

        /// <summary>
        /// 判断是否存在该服务
        /// </summary>
        /// <param name="serviceName"></param>
        /// <returns></returns>
        public static bool IsExists(string serviceName)
        {
            ServiceController[] controllers = ServiceController.GetServices();
            // Matching ignores case and compares ServiceName only, not the display name. Every
            // controller is disposed after counting.
            int count = controllers.Count(s => s.ServiceName.Equals(serviceName, StringComparison.CurrentCultureIgnoreCase));
            foreach (ServiceController controller in controllers)
                controller.Dispose();
            if (count != 0)
                return true;
            return false;
        }

    }
}
