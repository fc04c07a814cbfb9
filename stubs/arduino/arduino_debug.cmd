@echo off
rem Stand-in for the Arduino IDE's command-line launcher (arduino_debug.exe): it programs no
rem board. It shows the sketch, port and board that Upload passes, then the sketch's text.
rem A real Arduino IDE 1.8 portable unpacked into this folder is run instead, since cmd takes
rem arduino_debug.exe before arduino_debug.cmd.
:next
if "%~1"=="" goto show
if "%~1"=="--upload" set "sketch=%~2"
if "%~1"=="--port" set "port=%~2"
if "%~1"=="--board" set "board=%~2"
shift
goto next
:show
echo Sketch: %sketch%
echo Port:   %port%
echo Board:  %board%
echo.
type "%sketch%"
echo.
echo Stand-in only: no board was programmed.
pause
