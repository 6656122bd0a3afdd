#!/usr/bin/env bash
# Printer stand-in (not a real printer): starts cupsd and makes a cups-pdf queue "PDF" the default
# printer, so that the program's print (F6) and print preview (F5) have a printer; printed pages
# land as PDF files in ~/PDF.
set -e
mkdir -p /run/cups
pgrep -x cupsd >/dev/null || cupsd
for i in $(seq 1 20); do lpstat -r 2>/dev/null | grep -q "is running" && break; sleep 0.5; done
lpstat -p PDF >/dev/null 2>&1 || lpadmin -p PDF -v cups-pdf:/ -E -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd
lpadmin -d PDF
