using System;
using System.Runtime.InteropServices;

namespace ATEM_presentation.Model
{
    class SwitcherAPIHelper
    {
        /// <summary>
        /// Looks up CreateIterator(ref Guid, out IntPtr) on A by reflection and wraps the returned
        /// pointer as B. Returns false when A has no such method.
        /// </summary>
        public static Boolean CreateIterator<A, B>(A baseClass, out B output)
        {
            Guid iid = typeof(B).GUID;

            var methodInfo = typeof(A).GetMethod("CreateIterator", new Type[] { typeof(Guid).MakeByRefType(), typeof(IntPtr).MakeByRefType() });
            if(methodInfo == null)
            {
                output = default(B);
                return false;
            }

            var parms = new object[2];
            parms[0] = iid;
            parms[1] = null;

            // Reflection writes the out pointer back into parms[1], which is why the arguments go
            // through an array.
            methodInfo.Invoke(baseClass, parms);

            output = (B)Marshal.GetObjectForIUnknown((IntPtr)parms[1]);
            // The wrapper holds its own reference, so the one CreateIterator handed out is released.
            Marshal.Release((IntPtr)parms[1]);

            return true;
        }
    }
}
