/*
 * Packs four unsigned 32-bit fields at fixed offsets into exactly 16 bytes.
 */
using System;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Explicit, Size = 16)]
struct ABCDStruct
{
    [FieldOffset(0)]
    public UInt32 A;
    [FieldOffset(4)]
    public UInt32 B;
    [FieldOffset(8)]
    public UInt32 C;
    [FieldOffset(12)]
    public UInt32 D;
}
