using Xunit;

namespace COMdbLib.Tests
{
    public unsafe class NativeMemoryTests
    {
        [Fact]
        public void ArenaMemorySurvivesTheIntRoundTripAndByteVectorKeepsItsBytesWhileGrowing()
        {
            // Native code keeps pointers in int: arena memory must lie below 2 GiB, be usable and come back zeroed.
            byte* block = (byte*)Module1.calloc(256u, 4u);
            int kept = (int)block;
            Assert.True(kept > 0);
            Assert.True((byte*)kept == block);
            for (int index = 0; index < 1024; index++)
            {
                Assert.Equal(0, block[index]);
                block[index] = 0xA5;
            }
            Module1.free(block);
            byte* reused = (byte*)Module1.calloc(1024u, 1u);
            for (int index = 0; index < 1024; index++)
            {
                Assert.Equal(0, reused[index]);
            }
            Module1.free(reused);

            // A builder's record storage: vector<unsigned char> at +4 first, +8 last, +12 end.
            std.ByteVector* vector = (std.ByteVector*)Module1.@new(16u);
            Module1.ResizeByteVector(vector, 10u, 0);
            byte* first = (byte*)(*(int*)((byte*)vector + 4));
            for (int index = 0; index < 10; index++)
            {
                first[index] = (byte)(index + 1);
            }
            Module1.ReserveByteVector(vector, 1000u);
            Module1.ResizeByteVector(vector, 300u, 0);
            first = (byte*)(*(int*)((byte*)vector + 4));
            Assert.Equal(300, *(int*)((byte*)vector + 8) - (int)first);
            Assert.True(*(int*)((byte*)vector + 12) - (int)first >= 1000);
            for (int index = 0; index < 300; index++)
            {
                Assert.Equal(index < 10 ? index + 1 : 0, first[index]);
            }
            Module1.ResizeByteVector(vector, 5000u, 0);
            first = (byte*)(*(int*)((byte*)vector + 4));
            Assert.Equal(5000, *(int*)((byte*)vector + 8) - (int)first);
            Assert.Equal(10, first[9]);
            Assert.Equal(0, first[4999]);
            Module1.TidyByteBuffer((ByteBuffer*)vector);
            Assert.Equal(0, *(int*)((byte*)vector + 4));
            Module1.delete(vector);
        }
    }
}
