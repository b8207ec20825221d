namespace Vector.Util
{
}
