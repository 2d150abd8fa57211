using System;
using System.Runtime.InteropServices;

namespace ATEM_presentation.Model
{
    class SwitcherAPIHelper
    {
        /// <summary>
        /// Looks up CreateIterator(ref Guid, out IntPtr) on TOwner by reflection and wraps the
        /// returned pointer as TIterator. Returns false when TOwner has no such method.
        /// </summary>
        public static Boolean CreateIterator<TOwner, TIterator>(TOwner owner, out TIterator iterator)
        {
            Guid iid = typeof(TIterator).GUID;

            var methodInfo = typeof(TOwner).GetMethod("CreateIterator", new Type[] { typeof(Guid).MakeByRefType(), typeof(IntPtr).MakeByRefType() });
            if(methodInfo == null)
            {
                iterator = default(TIterator);
                return false;
            }

            var parms = new object[2];
            parms[0] = iid;
            parms[1] = null;

            // Reflection writes the out pointer back into parms[1], which is why the arguments go
            // through an array.
            methodInfo.Invoke(owner, parms);

            iterator = (TIterator)Marshal.GetObjectForIUnknown((IntPtr)parms[1]);
            // The wrapper holds its own reference, so the one CreateIterator handed out is released.
            Marshal.Release((IntPtr)parms[1]);

            return true;
        }
    }
}
