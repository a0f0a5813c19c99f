/*
 * Creates an application domain and runs an assembly inside it, and unloads a domain by ID,
 * writing console messages around each step. The extern methods are internal calls implemented
 * natively by the hosting runtime.
 */
namespace UnityEngine
{
    using System;

    internal class UnityDomainLoad
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        internal static extern void RegisterCreatedDomain();
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        internal static extern void UnloadDomainWithID(int id);

        /// <summary>
        /// Entry point that registers the domain it runs in with the native side.
        /// </summary>
        public static void Main()
        {
            UnityDomainLoad.RegisterCreatedDomain();
        }

        public static void UnloadDomain(int id)
        {
            Console.WriteLine("UnityDomainLoad - Begin Unloading domain");
            // The id is passed unchanged to the native unload, and the two console lines bracket
            // that call.
            UnityDomainLoad.UnloadDomainWithID(id);
            Console.WriteLine("UnityDomainLoad - End Unloading domain");
        }

        public static void CreateDomain()
        {
            Console.WriteLine("UnityDomainLoad - Begin Creating Domain");
            AppDomain appDomain = AppDomain.CreateDomain("UnityRuntime");
            if (appDomain != null)
            {
                Console.WriteLine("UnityDomainLoad - Creating domain succeeded");
            }
            else
            {
                Console.WriteLine("UnityDomainLoad - Creating domain failed");
            }
            // GetCallingAssembly yields the assembly of the method that invoked CreateDomain, so
            // that assembly's entry point runs in the new domain.
            string location = System.Reflection.Assembly.GetCallingAssembly().Location;
            appDomain.ExecuteAssembly(location);
        }
    }
}
