# Prints True when this Windows machine is an Azure VM (the Azure guest agent service exists), else False.
if (Get-Service -Name WindowsAzureGuestAgent -ErrorAction SilentlyContinue) { "True" } else { "False" }
