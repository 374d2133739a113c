// Заглушка сайта альбомов для запуска и тестов без интернета: это не сам сайт.
using System;

namespace AlbumSiteStub
{
    static class Program
    {
        /// <summary>
        /// Запуск: AlbumSiteStub.exe ПОРТ, программа ходит сюда через http_proxy=http://127.0.0.1:ПОРТ
        /// </summary>
        static void Main(string[] args)
        {
            SiteStub Site = new SiteStub(int.Parse(args[0]));
            Site.Start();
            Console.WriteLine("Заглушка сайта альбомов слушает 127.0.0.1:" + args[0] + ", Enter - выход");
            Console.ReadLine();
            Site.Stop();
        }
    }
}
