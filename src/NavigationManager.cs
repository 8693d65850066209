public class NavigationManager
{
}
