namespace MiriTra
{
}
