#!/bin/bash
# Starts the eDLT firmware updater (FirmwareUpdater) under Mono and Xvfb with its stand-ins: the eDLT device (EdltDevice: a
# serial device on a pseudo-terminal, found through the link it makes in $EDLT_SERIAL_BY_ID) and dfuprog, put in
# the updater's firmware folder, where the updater looks for it. Builds first. The unit's state is the file
# $EDLT_DEVICE_STATE (default: a fresh one, hardware 3.0, firmware 1.6.0).
set -e
cd "$(dirname "$0")/../.."
dotnet build CBus.slnx -c Release -v q -nologo
bin=FirmwareUpdater/bin/Release/net48
mkdir -p $bin/Firmware/eDLTFirmware
cp stubs/dfuprog/bin/Release/net48/dfuprog.exe $bin/Firmware/eDLTFirmware/
work=$(mktemp -d)
export EDLT_SERIAL_BY_ID=$work/by-id EDLT_DEVICE_STATE=${EDLT_DEVICE_STATE:-$work/state.txt} MONO_IOMAP=all
# Mono 6.8 fails to open a pseudo-terminal as a serial port on Linux 5.13+ (the modem-line ioctl answers ENOTTY,
# which later Mono takes, like the EINVAL of older kernels, as "no modem lines"): make setting DTR/RTS a no-op.
sed 's#</configuration>#<dllmap dll="MonoPosixHelper"><dllentry dll="libMonoPosixHelper.so" name="set_signal" target="sched_yield"/></dllmap>\n</configuration>#' \
    /etc/mono/config > $work/mono.config
mono stubs/EdltDevice/bin/Release/net48/EdltDevice.exe > $work/device.out &
device=$!
trap 'kill $device; rm -rf $work' EXIT
xvfb-run -a mono --config $work/mono.config $bin/FirmwareUpdater.exe
