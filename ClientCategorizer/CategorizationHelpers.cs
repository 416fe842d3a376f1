using System;
using System.Windows.Forms;
using gl = Common.gl;

namespace ClientCategorizer
{
    #region enum

    /// <summary>
    /// Указывает пользователю как обработать действия с предыдущими результатами копирования
    /// </summary>
    enum ACTION_RESULT_COPY
    {
        /// <summary>
        /// The first member is 0, so it is the value of an unset field.
        /// </summary>
        AR_NONE,

        /// <summary>
        /// Да - заменить
        /// </summary>
        AR_YES,

        /// <summary>
        /// Заменить все
        /// </summary>
        AR_ALL,

        /// <summary>
        /// Нет
        /// </summary>
        AR_NO,

        /// <summary>
        /// Нет
        /// </summary>
        AR_KEIN,

        /// <summary>
        /// Повторить
        /// </summary>
        AR_RETRY,

        /// <summary>
        /// Отменить
        /// </summary>
        AR_CANCEL
    }

    /// <summary>
    /// Коды ошибок  связанных с копированием
    /// </summary>
    enum CODE_ERROR
    {
        /// <summary>
        /// Не указана причина
        /// </summary>
        GENERAL = 1,
        /// <summary>
        /// Ошибка защиты
        /// </summary>
        Protection = 2,

        /// <summary>
        /// Подключение ко второму клиенту
        /// </summary>
        SecondClient,

        /// <summary>
        /// Ошибка лицензии
        /// </summary>
        LICENSE,

        /// <summary>
        /// Файл не найден
        /// </summary>
        FILE_NOTFOUND,

        /// <summary>
        /// Ошибка загрузки
        /// </summary>
        FILE_LOAD_ERR
    }
    #endregion
    #region интерфейсы
    public interface IMainFrame
    {
        /// <summary>
        /// Получить доступ к серверу/Access to the Server
        /// </summary>
        CategorizerClient server { get; }

        /// <summary>
        /// Завершить работу программы/Complete the program
        /// </summary>
        void Exit();

        /// <summary>
        /// Добавить проект/Add Project
        /// </summary>
        ServerInterface.IProject2 ProjectAdd(ServerInterface.TYPE_PROJECT type, string nameProject);
        /// <summary>
        /// Удалить проект/ Delete Project
        /// </summary>
        void ProjectDelete(ServerInterface.IProject2 project);

        /// <summary>
        /// Открыть проект/ open project
        /// </summary>
        void ProjectOpen(ServerInterface.IProject2 project);

        /// <summary>
        /// Обновить название в заголовке основного окна/ Update the name in the title of main window
        /// </summary>
        void UpdateNameMainWindow();

        /// <summary>
        /// Ожидание/ waiting
        /// </summary>
        void WaitControlShow(string message);/*Отображение Ожидания*/

        /// <summary>
        /// Закрытие окна ожидания/ Close window waiting
        /// </summary>
        void WaitControlClose();

        /// <summary>
        /// Matches the FormClosed handler signature, so it can be attached to that event directly.
        /// </summary>
        void OnCloseApplication(object sender, FormClosedEventArgs e);
        void ProjectOpenWithDialog();
        /// <summary>
        /// Событие изменения кол-ва проектов
        /// </summary>
        void RaiseEvent_CountProjectsChanged();
    }
    #endregion

    /// <summary>
    /// Режим  отображения индикатора
    /// </summary>
    public enum MODE_INDICATE
    {
        /// <summary>
        /// none is 0, so it is the value of an unset field.
        /// </summary>
        none,
        /// <summary>
        /// Диалогом с полем ввода
        /// </summary>
        dialog,

        /// <summary>
        /// Специальная строка статуса
        /// </summary>
        statusBar
    }

    #region delegates

    delegate void OnModelDocCategoryChange();
    /// <summary>
    /// Обработчик для редакторов параметра категоризатора
    /// </summary>
    internal delegate bool OnButtonClick();

    /// <summary>
    /// Signature of the hook procedure placed in OpenFileName.lpfnHook.
    /// </summary>
    internal delegate IntPtr OfnHookProc(IntPtr hWnd, ushort msg, int wParam, int lParam);

    #endregion delegates

    #region structures

    /// <summary>
    /// Mirrors the Win32 OPENFILENAME structure field for field. Order, types and count fix the
    /// marshalled layout, and lStructSize must hold the marshalled size.
    /// </summary>
    internal struct OpenFileName
    {
        public int lStructSize;
        public IntPtr hwndOwner;
        public IntPtr hInstance;
        public IntPtr lpstrFilter;
        public IntPtr lpstrCustomFilter;
        public int nMaxCustFilter;
        public int nFilterIndex;
        public IntPtr lpstrFile;
        public int nMaxFile;
        public IntPtr lpstrFileTitle;
        public int nMaxFileTitle;
        public IntPtr lpstrInitialDir;
        public IntPtr lpstrTitle;
        public int Flags;
        public short nFileOffset;
        public short nFileExtension;
        public IntPtr lpstrDefExt;
        public int lCustData;
        /// <summary>
        /// Marshalled as a function pointer. Keep a reference to the delegate until the dialog
        /// closes, or the garbage collector may reclaim it.
        /// </summary>
        public OfnHookProc lpfnHook;
        public IntPtr lpTemplateName;
        public IntPtr pvReserved;
        public int dwReserved;
        public int FlagsEx;
    }

    #endregion structures


}
