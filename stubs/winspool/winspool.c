/* Stand-in for the Windows spooler's raw printing API (winspool.drv), the functions EPLPrinting calls:
 * a document's bytes go raw to the CUPS queue of the printer's name, through libcups.
 * Built as libwinspool.drv.so, the name Mono looks for beside the exe for DllImport("winspool.drv"). */
#include <cups/cups.h>
#include <stdlib.h>
#include <string.h>

typedef struct {
    char *name;
    int job;
} printer_t;

typedef struct {
    const char *pDocName;
    const char *pOutputFile;
    const char *pDataType;
} DOC_INFO_1A;

int OpenPrinterA(const char *name, void **handle, void *defaults)
{
    cups_dest_t *dest = cupsGetNamedDest(CUPS_HTTP_DEFAULT, name, NULL);
    printer_t *printer;
    (void)defaults;
    if (dest == NULL)
        return 0;
    cupsFreeDests(1, dest);
    printer = calloc(1, sizeof *printer);
    printer->name = strdup(name);
    *handle = printer;
    return 1;
}

int StartDocPrinterA(void *handle, int level, const DOC_INFO_1A *info)
{
    printer_t *printer = handle;
    const char *title = info != NULL && info->pDocName != NULL ? info->pDocName : "document";
    (void)level;
    printer->job = cupsCreateJob(CUPS_HTTP_DEFAULT, printer->name, title, 0, NULL);
    if (printer->job == 0)
        return 0;
    if (cupsStartDocument(CUPS_HTTP_DEFAULT, printer->name, printer->job, title, CUPS_FORMAT_RAW, 1) != HTTP_STATUS_CONTINUE) {
        cupsCancelJob2(CUPS_HTTP_DEFAULT, printer->name, printer->job, 0);
        printer->job = 0;
        return 0;
    }
    return printer->job;
}

int StartPagePrinter(void *handle)
{
    return ((printer_t *)handle)->job != 0;
}

int WritePrinter(void *handle, const void *bytes, int count, int *written)
{
    printer_t *printer = handle;
    *written = 0;
    if (printer->job == 0 || cupsWriteRequestData(CUPS_HTTP_DEFAULT, bytes, (size_t)count) != HTTP_STATUS_CONTINUE)
        return 0;
    *written = count;
    return 1;
}

int EndPagePrinter(void *handle)
{
    return ((printer_t *)handle)->job != 0;
}

int EndDocPrinter(void *handle)
{
    printer_t *printer = handle;
    int finished;
    if (printer->job == 0)
        return 0;
    finished = cupsFinishDocument(CUPS_HTTP_DEFAULT, printer->name) == IPP_STATUS_OK;
    printer->job = 0;
    return finished;
}

int ClosePrinter(void *handle)
{
    printer_t *printer = handle;
    free(printer->name);
    free(printer);
    return 1;
}
