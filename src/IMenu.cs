// Экран меню: MI_Menu показывает и прячет экраны через этот интерфейс
public interface IMenu
{
    void Show();
    void Hide();
}
