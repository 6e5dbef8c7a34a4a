using CashRegister.Core;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;

namespace CashRegister.DFS
{
    public class DFSZReport
    {
        public long DBId { get; set; }

        public long ShiftId { get; set; }

        public int Ver { get; set; }
        public Guid Uid { get; set; }
        //1233) Фискальный код организации(если не задан квалифицированныйкод) типа число до 10 символов включительно(иннили номер налогоплательщика ИНН или УНН)
        public string Tin { get; set; }
        //2468) Фискальный код субъекта хозяйствования(если не задан классификационный код физического лица) типа число до 10 символовсимволов включительно(для нерезидентов -13*000000000)
        public string Inn { get; set; }
        //3689) Наименование организации
        public string OrgName { get; set; }
        //4813) Выписка чека: Наименование объекта налогообложения с учетом типа объекта отображается в отчетах, выводимых на нефискальномпринтере(НФП), добавляется в начало учетной записи файла*.cck; не подлежит выводу на дисплей РРО/ПРРО и на фискальный принтер всоответствии с нормативным документом, рекомендованным ГНСУ
        public string PointName { get; set; }
        //5158) Выписка чека: Адрес(место) нахождения объекта налогообложения, включает наименовании населенного пункта в соответствии с Общегосударственнымклассификатором объектов административно-территориального устройства Украины (КОАТУУ) ДК 2114.позначається на нефіскальнуму принтері(НФП), дозрізається в початку облікового запису файлу *. cck, не підлягає виведенню на дисплей РРО/ ПРРО і на фіскальному принтері згідно нормативного документу рекомендованого ДФС.
        public string PointAddr { get; set; }
        //6332) Дата и время закрытия смены
        public DateTime OrderDate { get; set; }
        //7754) Номер отчета
        public long OrderNum { get; set; }
        //8123) у Z-звіті номер транзакції відкриття-закриття
        public long? OrderTaxNum { get; set; }
        //9307) Номер кассового аппарата организации(порядковый номер в облает); равно 0 для ПРРО
        public long CashDeskNum { get; set; }
        //8234) Заводской номер фискального блока РРО (Фискальный номер, комбинация латинских букв и цифр \[a-zA-Z0-9\]), 0 для ПРРО
        public long? CashRegisterNum { get; set; }
        //10419) ФИО ответственного лица (кассира)
        public string Cashier { get; set; }

        //13579) (в документации не обозначены)
        public decimal? ServiceInput { get; set; }
        //2460) (в документации не обозначены) 
        public decimal? ServiceOutput { get; set; }
        //3692) (в документации не обозначены) 
        public int OrderCount { get; set; }
        //4815) (в документации не обозначены) 
        public int OrderExpCount { get; set; }
        //8926) (в документации не обозначены) 
        public int OrderLast { get; set; }
        //9308) (в документации не обозначены) 
        public int ReportZero { get; set; }
        public DFSZReportPay ZFormPay { get; set; }
        public DFSZSumreal ZFormSumReal { get; set; }
        public DFSZSumreturn ZFormSumRetunrn { get; set; }

        public DFSZReport()
        {
            Ver = 1;
            ReportZero = 1;
        }

        public DFSZReport(UAExtCertInfo cert, TaxObjectItem taxItem, CashRegisterItem rro)
            : this()
        {

            Tin = taxItem.Tin.ToString();
            OrgName = cert.Name;
            PointName = taxItem.Name;
            PointAddr = taxItem.Address;
            CashDeskNum = rro.NumLocal;
            CashRegisterNum = rro.NumFiscal;
            Cashier = string.IsNullOrEmpty(cert.Surname) ? cert.Name : cert.Surname + " " + cert.GivenName;
        }

        public void WriteXml(Stream stream)
        {
            using (XmlTextWriter xw = new XmlTextWriter(stream, Encoding.GetEncoding(1251)))
            {
                xw.Formatting = Formatting.Indented;
                xw.Indentation = 2;
                xw.WriteStartDocument();
                xw.WriteStartElement("ZFORM");
                xw.WriteAttributeString("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
                xw.WriteAttributeString("xsi:noNamespaceSchemaLocation", "check01.xsd");
                xw.WriteStartElement("ZFORMHEAD");

                //82) Версия экспортируемого XML - документа ( сейчас 1 )
                xw.WriteElement("VER", Ver);

                //83) Уникальный системный ИД(GUID) документа
                xw.WriteElement("UID", Uid);

                //651) Фискальный код организации(если не задан квалифицированныйкод) типа число до 10 символов включительно(иннили номер налогоплательщика ИНН или УНН)
                xw.WriteElement("TIN", Tin);

                //652) Фискальный код субъекта хозяйствования(если не задан классификационный код физического лица) типа число до 10 символовсимволов включительно(для нерезидентов -13*000000000)
                xw.WriteElementNN("INN", Inn);

                //653) Наименование организации
                xw.WriteElement("ORGNAME", OrgName);

                //654) Наименование и адрес(место) нахождения объекта налогообложения
                xw.WriteElement("POINTNAME", PointName);
                xw.WriteElement("POINTADDR", PointAddr);

                //660) Дата закрытия смены в формате ДДММГГГГ и время в формате ЧЧММСС
                xw.WriteElement("ORDERDATE", OrderDate.ToString("ddMMyyyy"));
                xw.WriteElement("ORDERTIME", OrderDate.ToString("HHmmss"));

                //661) Номер отчета
                xw.WriteElement("ORDERNUM", OrderNum);

                //662) Порядковый номер (Z-НОМЕР) сформированного документа из таблицы реестра документов, принадлежащих РРО и переданных на СП ГНСУ
                xw.WriteElementNN("ORDERTAXNUM", OrderTaxNum);

                //663) Номер кассового аппарата организации(порядковый номер в области); равно 0 для ПРРО
                xw.WriteElement("CASHDESKNUM", CashDeskNum);

                //664) Заводской номер фискального блока РРО (Фискальный номер, комбинация латинских букв и цифр \[a-zA-Z0-9\]), 0 для ПРРО
                xw.WriteElementNN("CASHREGISTERNUM", CashRegisterNum);

                //665) ФИО ответственного лица (кассира)
                xw.WriteElement("CASHIER", Cashier);

                xw.WriteEndElement();


                //1012) Начало Z-отчета: Реализация / Возврат по формам оплаты
                //   <!-- Начало Z-отчета: Реализация / Возврат по формам оплаты -->
                //   <!-- SUMREAL , тег обязательный -->
                //   <!-- ZFORMREALIZ , тег обязательный -->
                //   <!-- FORMPAYREAL , тег обязательный -->
                //   <!-- SUMPAYREAL , тег обязательный -->
                //   <!-- SUMRET , тег обязательный -->
                //   <!-- ZFORMRETURN , тег обязательный -->
                //   <!-- FORMPAYRET , тег обязательный -->
                //   <!-- SUMPAYRET , тег обязательный -->
                if (ZFormPay == null) ZFormPay = new DFSZReportPay();
                xw.WriteStartElement("ZFORMPAY");

                //1061) Общая сумма продаж
                xw.WriteElementD2("SUMREAL", ZFormPay.SumReal ?? 0);

                if (ZFormPay.ZFormRealiz == null) ZFormPay.ZFormRealiz = new List<DFSZRealiz> { new DFSZRealiz() };
                xw.WriteStartElement("ZFORMREALIZ");
                for (int i = 0; i < ZFormPay.ZFormRealiz.Count; i++)
                {
                    var row = ZFormPay.ZFormRealiz[i];
                    xw.WriteStartElement("ROW");
                    xw.WriteAttributeString("ROWNUM", (i + 1).ToString());
                    //1011)Название формы оплаты для продаж: Наличные деньги / Получено на счет / По кредиту AMOUNT / По кредиту CURRENCY)/ RESERVE (as CASH) 
                    xw.WriteElement("FORMPAYREAL", row.FormPayReal);

                    //1062)Общая сумма продаж по указанной форме оплаты.
                    xw.WriteElementD2("SUMPAYREAL", row.SumPayReal);

                    xw.WriteEndElement();
                }
                xw.WriteEndElement();

                //1063)Общая сумма возвратов
                xw.WriteElementD2("SUMRET", ZFormPay.SumRet ?? 0);

                if (ZFormPay.ZFormReturn == null) ZFormPay.ZFormReturn = new List<DFSZRet> { new DFSZRet() };
                xw.WriteStartElement("ZFORMRETURN");
                for (int i = 0; i < ZFormPay.ZFormReturn.Count; i++)
                {
                    var row = ZFormPay.ZFormReturn[i];
                    xw.WriteStartElement("ROW");
                    xw.WriteAttributeString("ROWNUM", (i + 1).ToString());

                    //88) Название формы оплаты для возвратов: Наличные деньги / Выбыло со счета / По кредиту
                    xw.WriteElement("FORMPAYRET", row.FormPayRet);

                    //1064) Общая сумма возвратов по указанной форме оплаты.
                    xw.WriteElementD2("SUMPAYRET", row.SumPayRet);
                    xw.WriteEndElement();
                }
                xw.WriteEndElement();

                xw.WriteEndElement();

                //1082) Начало Z-отчета; Реализация / Возврат по системам налогообложения 
                //   <!-- Начало Z-отчета; Реализация / Возврат по системам налогообложения -->
                //   <!-- ZFORMSUMREAL , тег обязательный -->
                //   <!-- ZFORMTURNOVER , тег обязательный -->
                //   <!-- TURNOVERNAME , тег условный -->
                //   <!-- TURNOVERTOTAL , тег обязательный -->
                //   <!-- ZFORMTAX , тег обязательный -->
                //   <!-- TAXNAME , тег обязательный -->
                //   <!-- TAXTOTAL , тег обязательный -->
                //   <!-- TOTALSUMREAL , тег обязательный -->
                //   <!-- TAXSUMREAL , тег обязательный -->
                //   <!-- FEESUMREAL , тег обязательный -->
                xw.WriteStartElement("ZFORMSUMREAL");

                if (ZFormSumReal == null) ZFormSumReal = new DFSZSumreal();
                if (ZFormSumReal.ZFormTurnOver == null) ZFormSumReal.ZFormTurnOver = new List<DFSZTurnover> { new DFSZTurnover() };
                xw.WriteStartElement("ZFORMTURNOVER");
                for (int i = 0; i < ZFormSumReal.ZFormTurnOver.Count; i++)
                {
                    var row = ZFormSumReal.ZFormTurnOver[i];
                    xw.WriteStartElement("ROW");
                    xw.WriteAttributeString("ROWNUM", (i + 1).ToString());

                    //1081) Наименование системы налогообложения согласно справочника «Номенклатура системы налогообложения предприятия». Общая сумма продаж по конкретной системе налогообложения. Тег является условно обязательным(поля строки отчета)
                    xw.WriteElement("TURNOVERNAME", row.TurnOverName);

                    //1083) Сумма продаж по конкретной системе налогообложения
                    xw.WriteElementD2("TURNOVERTOTAL", row.TurnOverTotal);

                    xw.WriteEndElement();
                }
                xw.WriteEndElement();

                if (ZFormSumReal.ZFormTax == null) ZFormSumReal.ZFormTax = new List<DFSZTax> { new DFSZTax() };
                xw.WriteStartElement("ZFORMTAX");
                for (int i = 0; i < ZFormSumReal.ZFormTax.Count; i++)
                {
                    var row = ZFormSumReal.ZFormTax[i];
                    xw.WriteStartElement("ROW");
                    xw.WriteAttributeString("ROWNUM", (i + 1).ToString());

                    //1084) Наименование выделенной информации по НДС помимо основной системы налогообложения, кодов по НДС помимо основной системы налогообложения («А», «Б», «B», «Г», «Д»)., принятых согласно налоговому законодательству.Возможные значения:«НДС А»/«НДС Б»/«НДС В»/«НДС Г»/«НДС Д», тег является условно обязательным(поля строки отчета); сумма НДС выделенная по конкретной ставке НДС. Присутствует в Z-отчетах РРО / ПРРО только при фиксации операции с признаком «передано*» - значение «TAX_EXEMPT» / «TAX_SKIPPED», тег является условно обязательным(поля строки отчета);* для ПРРО / РРО, если явно не указано наличие признака «передано*» – сумма учитывается при взаимодействии с СП ГНСУ и выводится в Z-отчете.
                    xw.WriteElement("TAXNAME", row.TaxName);

                    //1085) Сумма, соответствующая суммарному показателю продаж по конкретной системе налогообложения, в разрезе информации, выделенной по НДС помимо основной системы налогообложения в виде не включенных в стоимость продаж товаров (работ, услуг) сумм НДС по кодам ставок НДС
                    xw.WriteElementD2("TAXTOTAL", row.TaxTotal);

                    xw.WriteEndElement();
                }
                xw.WriteEndElement();

                //1086) Общая сумма продаж в гривне
                xw.WriteElementD2("TOTALSUMREAL", ZFormSumReal.TotalSumReal);

                //1087) Общая сумма налогов по продажам
                xw.WriteElementD2("TAXSUMREAL", ZFormSumReal.TaxSumReal);

                //1088) Общая сумма фискальной услуги на реализацию / возврат
                xw.WriteElementD2("FEESUMREAL", ZFormSumReal.FeeSumReal);

                xw.WriteEndElement();

                //1089) Начало Z-отчета; Реализация / Возврат по системам налогообложения 
                xw.WriteStartElement("ZFORMSUMRETUNRN");

                if (ZFormSumRetunrn == null) ZFormSumRetunrn = new DFSZSumreturn();
                if (ZFormSumRetunrn.ZFormTurnOverRet == null) ZFormSumRetunrn.ZFormTurnOverRet = new List<DFSZTurnoverret> { new DFSZTurnoverret() };
                xw.WriteStartElement("ZFORMTURNOVERRET");
                for (int i = 0; i < ZFormSumRetunrn.ZFormTurnOverRet.Count; i++)
                {
                    var row = ZFormSumRetunrn.ZFormTurnOverRet[i];
                    xw.WriteStartElement("ROW");
                    xw.WriteAttributeString("ROWNUM", (i + 1).ToString());

                    //1091) Общая сумма возвратов по конкретной системе налогообложения. Тег является условно обязательным(поля строки отчета)
                    xw.WriteElement("TURNOVERNAMERET", row.TurnOverNameRet);

                    //1092) Сумма всех возвратов по конкретной системе налогообложения
                    xw.WriteElementD2("TURNOVERTOTALRET", row.TurnOverTotalRet);

                    xw.WriteEndElement();
                }
                xw.WriteEndElement();

                if (ZFormSumRetunrn.ZFormTaxRet == null) ZFormSumRetunrn.ZFormTaxRet = new List<DFSZTaxret> { new DFSZTaxret() };
                xw.WriteStartElement("ZFORMTAXRET");
                for (int i = 0; i < ZFormSumRetunrn.ZFormTaxRet.Count; i++)
                {
                    var row = ZFormSumRetunrn.ZFormTaxRet[i];
                    xw.WriteStartElement("ROW");
                    xw.WriteAttributeString("ROWNUM", (i + 1).ToString());

                    //1093) Наименование выделенной информации по НДС помимо основной системы налогообложения, кодов по НДС помимо основной системы налогообложения («А», «Б», «B», «Г», «Д»)., принятых согласно налоговому законодательству. Возможные значения: «НДС А»/«НДС Б»/«НДС В»/«НДС Г»/«НДС Д», тег является условно обязательным(поля строки отчета); сумма НДС выделенная по конкретной ставке НДС. Присутствует в Z-отчетах РРО / ПРРО только при фиксации операции с признаком «передано*» - значение «TAX_EXEMPT» / «TAX_SKIPPED», тег является условно обязательным(поля строки отчета).
                    xw.WriteElement("TAXNAMERET", row.TaxNameRet);

                    //1094) Сумма, соответствующая суммарному показателю возвратов по конкретной системе налогообложения, в разрезе информации, выделенной по НДС помимо основной системы налогообложения в виде не включенных в стоимость возвратов товаров (работ, услуг) сумм НДС по кодам ставок НДС.
                    xw.WriteElementD2("TAXTOTALRET", row.TaxTotalRet);

                    xw.WriteEndElement();
                }
                xw.WriteEndElement();
                //1095) Общая сумма возвратов в гривне
                xw.WriteElementD2("TOTALSUMRET", ZFormSumRetunrn.TotalSumRet);

                //1096) Общая сумма налогов по возвратам
                xw.WriteElementD2("TAXSUMRET", ZFormSumRetunrn.TaxSumRet);

                //1097) Общая сумма фискальной услуги на возврат в гривне
                xw.WriteElementD2("FEESUMRET", ZFormSumRetunrn.FeeSumRet);

                xw.WriteEndElement();

                //1101)Начало Z-отчета: Информация для ГАЗЕТА (Газета)  
                //   <!-- Начало Z-отчета: Информация для ГАЗЕТА (Газета) -->
                //   <!-- ZFORMBODY , тег обязательный -->
                xw.WriteStartElement("ZFORMBODY");

                //201)(в документации не обозначены) 
                xw.WriteElementD2("SERVICEINPUT", ServiceInput ?? 0);

                //202)(в документации не обозначены) 
                xw.WriteElementD2("SERVICEOUTPUT", ServiceOutput ?? 0);

                //203)(в документации не обозначены) 
                xw.WriteElement("ORDERCOUNT", OrderCount);

                //204)(в документации не обозначены) 
                xw.WriteElement("ORDEREXPCOUNT", OrderExpCount);

                //205)(в документации не обозначены) 
                xw.WriteElement("ORDERLAST", OrderLast);

                //206)(в документации не обозначены) 
                xw.WriteElement("REPORTZERO", ReportZero);

                //</zformbody> Конец Z-отчета: Информация для ГАЗЕТА (Газета)
                xw.WriteEndElement();

                //</zform> Конец фискального документа Z-отчет
                xw.WriteEndElement();
                xw.WriteEndDocument();
            }
        }

        public byte[] WriteByteArray()
        {
            using (MemoryStream ms = new MemoryStream())
            {
                this.WriteXml(ms);
                return ms.ToArray();
            }
        }

    }
}
