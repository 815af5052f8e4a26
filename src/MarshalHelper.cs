/*
 * Converts between byte arrays and blittable or marshalable structures through their unmanaged
 * layout. It is used for binary device protocols whose frames map to fixed structs.
 */
using System;
using System.Runtime.InteropServices;

namespace Jalbebex.Common.DeviceIntergration
{
    public static class MarshalHelper
    {
        /// <summary>
        /// The array is pinned so the GC cannot move it while PtrToStructure reads from its
        /// address. It must hold at least Marshal.SizeOf(T) bytes. The handle is freed even if
        /// marshalling throws.
        /// </summary>
        public static T ByteArrayToStructure<T>(byte[] bytes) where T : struct
        {
            var handle = GCHandle.Alloc(bytes, GCHandleType.Pinned);

            try
            {
                return (T)Marshal.PtrToStructure(handle.AddrOfPinnedObject(), typeof(T));
            }
            finally
            {
                handle.Free();
            }
        }

        public static byte[] GetBytes<T>(T str)
        {
            // The size comes from the marshalled layout, which can differ from the managed size,
            // so it follows StructLayout and MarshalAs attributes.
            int size = Marshal.SizeOf(str);
            byte[] arr = new byte[size];

            IntPtr ptr = Marshal.AllocHGlobal(size);

            try
            {
                // False: freshly allocated memory holds garbage, not an old structure whose
                // pointers could be freed.
                Marshal.StructureToPtr(str, ptr, false);
                Marshal.Copy(ptr, arr, 0, size);
                return arr;
            }
            finally
            {
                // Runs after the copy or on failure, so the unmanaged buffer is always released.
                Marshal.FreeHGlobal(ptr);
            }
        }
    }
}
