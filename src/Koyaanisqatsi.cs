namespace Koyaanisqatsi
{
}
