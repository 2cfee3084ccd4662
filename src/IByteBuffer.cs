// IByteBuffer is another name of ByteArray (PlayerManager reads a packet body through it).
global using IByteBuffer = ByteArray;
