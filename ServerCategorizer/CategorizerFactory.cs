using System;
using System.ServiceProcess;
using System.Threading;


using ServerInterface;

namespace ServerCategorizer
{
    /// <summary>
    /// Коды сообщений об ошибках, используемых при 
    /// создании обращения к Серверу
    /// </summary>
    internal enum CODE_ERROR
    {
        GENERAL = 1,
        Protection,
        SecondClient,
        LICENSE, 
        FILE_NOTFOUND, 
        FILE_LOAD_ERR,
    }



    public class CategorizerFactoryImpl : CategorizerFactory
    {
        /// <summary>
        /// Фабричная поставка объекта ICategorizerInterface 
        /// </summary>
        /// <param name="type">Какой объект запрашивается - клиент Окружения или модуля Аддина</param>
        /// <returns>Указатель на объект typeof(ICategorizerInterface), используемый как Событие</returns>
        public override ICategorizerInterface GetCategorizerObj(TYPE_CLIENT type)
        {
            CategorizerServer tmp = new CategorizerServer();
            tmp.TypeClient = type;
            return tmp;
        }

        public override void OnClientClose ()
        {
        }

        #region private:timerGC
        private readonly int GC_TIME = 5;  // minutes waiting
        private Timer timerGC;

        private void memoryCollect(object state)
        {
            timerGC.Dispose();
            timerGC = null;
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
        }
        #endregion

    }
}
