namespace OnSceneManager
{
}
