using System;

/// <summary>
/// Интфейс управления индификатором на статусбаре
/// </summary>
public interface IIndicatorStatusBar
{
    /// <summary>
    /// Обработчик нажатия на идикатор
    /// </summary>
    event Action eventIndicatorClick;

    /// <summary>
    /// Скрыть
    /// </summary>
    void Hide();

    /// <summary>
    /// Указать окончательное окончание процесса
    /// </summary>
    void IndicateFinish();

    /// <summary>
    /// Отобразить инфомрационное сообщение
    /// </summary>
    void Message(string message);

    /// <summary>
    /// Выбрать текущим обрабатыаемый документ
    /// </summary>
    void NextDocument(string nameDocument);
    /// <summary>
    /// Отобразить
    /// </summary>
    void Show();

    /// <summary>
    /// Setters only: progress cannot be read back, so callers must keep their own position and
    /// maximum.
    /// </summary>
    int PosMaximum { set; }
    int PosCurrent { set; }

    string NameDocument { set; }
}
